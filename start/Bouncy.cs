/*
 * Build assembles the scene in one pass. It makes the event hub and camera first, then the HUD and
 * the ball with its skin, aura, particles and wave under the Game root. Next come the court's
 * triggers and bounds, the three backgrounds with their scenery, the sounds, the UI and the
 * managers, and the menu last. Make.Set fills serialized fields by name from name-value pairs, as
 * with BasketBehaviours' destroyParticle, so each string must match its field exactly. The private
 * helpers each build a subtree and hand back what Build wires in; the coin, the baskets and the
 * ball skins are made inside Engine.BuildingAssets's using scope.
 */
using System.Collections.Generic;
using H.Common;
using H.Games.Bouncy;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The Bouncy scene: the ball, the baskets and the court, the game's managers and its screen.
    /// Objects are made in the order their Awake and OnEnable need: the gameplay interface and the
    /// managers before MenuEvents, whose OnEnable starts the game.
    /// </summary>
    internal static class Bouncy
    {
        internal static void Build()
        {
            // Made before anything that listens, as BasketBehaviours registers with EventManager
            // in OnEnable.
            Make.Add<EventManager>("EventManager", null);
            Camera camera = Make.Add<Camera>("Main Camera", null);
            // This tag is what Camera.main looks for.
            camera.tag = "MainCamera";
            Hud();
            GameObject game = Make.Obj("Game", null);
            GameObject ball = Make.Obj("Ball", game.transform, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(BallController), typeof(ScoreController), typeof(CollisionTrigger), typeof(HighShotController));
            // CoinController checks for this tag, so only the ball collects coins.
            ball.tag = "Tag1";
            Make.Set(ball.GetComponent<BallController>(), "speedX", 2.5f, "speedY", 9f, "rotationSpeed", -300f);
            Make.Set(ball.GetComponent<ScoreController>(), "escapeSpeed", 2f);
            Make.Add<BallSkinController>("Skin", ball.transform, "balls", Balls());
            Make.Set(ball.AddComponent<AuraController>(), "aura", Make.Add<SpriteRenderer>("Aura", ball.transform).gameObject);
            Make.Set(ball.AddComponent<BallParticleController>(), "particle", Make.Add<ParticleSystem>("BallParticle", ball.transform));
            // A 3D collider on a 2D ball: Unity's Cloth, used by each basket's Net, collides only
            // with sphere and capsule colliders.
            Make.Add<CapsuleCollider>("NetCollider", ball.transform);
            GameObject wave = Make.Obj("Wave", ball.transform);
            // The wave object is handed over itself as well as holding both particle systems.
            Make.Set(ball.AddComponent<WaveController>(), "wave", wave, "shockWave", Make.Add<ParticleSystem>("ShockWave", wave.transform), "traits", Make.Add<ParticleSystem>("Traits", wave.transform));
            Make.Set(Make.Add<SpriteRenderer>("Shadow", game.transform).gameObject.AddComponent<BallShadowController>(), "ball", ball);
            Make.Set(camera.gameObject.AddComponent<CameraShake>(), "shakedObject", game.transform);
            // As a trigger it lets the ball pass through and fires trigger callbacks instead of a
            // bounce.
            Make.Obj("ResetTrigger", game.transform, typeof(BoxCollider2D), typeof(ResetBallPosTrigger)).GetComponent<BoxCollider2D>().isTrigger = true;
            Make.Obj("Floor", game.transform, typeof(BoxCollider2D), typeof(SurfaceController)).tag = "Tag3";
            // Two colliders on one object; GetComponents returns both and both become triggers, so
            // the walls report the ball rather than stop it.
            GameObject walls = Make.Obj("Walls", game.transform, typeof(BoxCollider2D), typeof(BoxCollider2D), typeof(BoundTrigger));
            foreach (BoxCollider2D wall in walls.GetComponents<BoxCollider2D>())
            {
                wall.isTrigger = true;
            }

            Make.Set(walls.AddComponent<BoundSetter>(), "refImage", Make.Sprite("Ball1"), "mainCamera", camera);
            List<GameObject> backgrounds = new List<GameObject>();
            // The order fixes the indices: 0 is the stadium and 1 the city, which Scenery
            // receives, and BGswitcher gets the array in this same order.
            foreach (string name in new[] { "Stadium", "City", "Beach" })
            {
                SpriteRenderer background = Make.Add<SpriteRenderer>(name, game.transform);
                background.sprite = Make.Sprite(name);
                backgrounds.Add(background.gameObject);
            }

            Make.Add<BGswitcher>("Background", game.transform, "backGrounds", backgrounds.ToArray());
            Scenery(game.transform, backgrounds[0].transform, backgrounds[1].transform);
            // One music clip per background, each under its own field.
            SoundsController sounds = Make.Add<SoundsController>("Sounds", null, "stadium", Make.Clip("StadiumMusic"), "city", Make.Clip("CityMusic"), "beach", Make.Clip("BeachMusic"));
            // Each name is both the clip to load and the SoundsController field that the new
            // source fills, so all twelve must match those fields.
            foreach (string name in new[] { "cheersClip", "bounceClip", "rimBounce", "boardBounce", "scoreNet", "applause", "timeout", "addForce", "flameOn", "collectStar", "highscore", "whistle" })
            {
                AudioSource source = sounds.gameObject.AddComponent<AudioSource>();
                source.clip = Make.Clip(name);
                // Every effect gets its own AudioSource on the shared SFX group, so different
                // effects can sound at once.
                source.outputAudioMixerGroup = Game.Sfx;
                Make.Set(sounds, name, source);
            }

            GameObject ui = Make.Obj("UI", null, typeof(Canvas));
            // This same object is handed to GameTimer as its input.
            GameObject screen = Make.Obj("Screen", ui.transform, typeof(Image), typeof(InputController));
            Image timeBar = Make.Image("TimeBar", ui.transform);
            // The Animator sits on the bar itself, beside the controller that drives it.
            Make.Set(timeBar.gameObject.AddComponent<TimePulseAnimController>(), "animController", timeBar.gameObject.AddComponent<Animator>());
            Make.Obj("ShotMessage", ui.transform, typeof(Text), typeof(Animator), typeof(ClearShootAnimController));
            Make.Obj("ComboMessage", ui.transform, typeof(Text), typeof(Animator), typeof(ComboMsgController));
            Text points = Make.Text("PointText", ui.transform);
            Make.Set(points.gameObject.AddComponent<BallPointTextController>(), "textAmount", points, "time", 0.6f, "distance", 1f);
            Text best = Make.Text("BestScore", ui.transform);
            Make.Set(best.gameObject.AddComponent<BestScoreTextController>(), "bestScoreAmout", best);
            Make.Obj("Coins", ui.transform, typeof(Text), typeof(CoinAmountController));
            Make.Obj("GetStars", ui.transform, typeof(Image), typeof(GetStarsButton));
            Make.Obj("GetPoint", ui.transform, typeof(Animator), typeof(GetPointAnimController));
            Make.Obj("HighscoreText", ui.transform, typeof(Animator), typeof(HighscoreTextController));
            GameObject tutorial = Make.Obj("Tutorial", ui.transform, typeof(Animator));
            Make.Set(tutorial.AddComponent<TutorialController>(), "anim", tutorial.GetComponent<Animator>());

            // One object carries the managers, and the timer, markers and spawners added below
            // join it.
            GameObject managers = Make.Obj("Managers", null, typeof(PlayerSaveController), typeof(PointsController), typeof(ComboPointsController), typeof(ScaleController), typeof(AnalyticsEventsController));
            Make.Set(managers.AddComponent<GameTimer>(), "input", screen, "timeBar", timeBar, "startGameOverDealy", 1f);
            // Each spawn point is shared: the basket particles are its children, and
            // SpawnMarkersController and the basket spawner receive the same transforms.
            Transform left = Make.Obj("LeftSpawn", null).transform;
            Transform right = Make.Obj("RightSpawn", null).transform;
            Make.Add<BasketParticleController>("BasketParticles", null, "L_particle", Make.Add<ParticleSystem>("LeftBasketParticle", left), "R_particle", Make.Add<ParticleSystem>("RightBasketParticle", right));
            Make.Set(managers.AddComponent<SpawnMarkersController>(), "mainCamera", camera, "L_startPos", left, "R_startPos", right, "xOffset", -1f, "verticalLimit", 0.5f);
            using (Engine.BuildingAssets())
            {
                GameObject coin = Make.Obj("Coin", null, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(CoinController));
                // The coin has to be a trigger, since CoinController reacts in OnTriggerEnter2D.
                coin.GetComponent<BoxCollider2D>().isTrigger = true;
                Make.Set(managers.AddComponent<CoinSpawner>(), "coinPrefab", coin, "mainCamera", camera, "percentageLimit", 0.45f);
                // Basket() runs twice, so each side gets its own basket.
                Make.Set(managers.AddComponent<BasketSpawnerController>(), "L_basket", Basket(), "R_basket", Basket(), "L_startPos", left, "R_startPos", right);
            }

            // Gets the ball and the time bar's object, both made above.
            Make.Add<MenuEvents>("Menu", null, "ball", ball, "timeBar", timeBar.gameObject);
        }

        /// <summary>
        /// What reacts to the play around the court: the darkening and the fireworks; the stadium's
        /// lights, flashes and crowd; the city's night, sky, clouds, rain, lightning, lamps and crowd.
        /// </summary>
        private static void Scenery(Transform game, Transform stadium, Transform city)
        {
            // Parented to the game root rather than to a background, unlike the scenery from the
            // stadium lights on.
            GameObject dark = Make.Obj("Dark", game, typeof(SpriteRenderer));
            Make.Set(dark.AddComponent<DrakenBackround>(), "s", dark.GetComponent<SpriteRenderer>());
            Transform fireworks = Make.Obj("Fireworks", game).transform;
            // Two separate Firework systems that share one name.
            Make.Set(fireworks.gameObject.AddComponent<FireworskController>(), "fireworksParticle", new[] { Make.Add<ParticleSystem>("Firework", fireworks), Make.Add<ParticleSystem>("Firework", fireworks) });
            // From here on each object sits under its background, so deactivating a background
            // also hides its scenery.
            Make.Obj("StadiumLights", stadium, typeof(Animator), typeof(StadiumLightsController));
            Make.Add<FlashesController>("Flashes", stadium, "L_flashParticle", Make.Add<ParticleSystem>("LeftFlash", stadium), "R_flashParticle", Make.Add<ParticleSystem>("RightFlash", stadium));
            // Three fan animators, all named Fan.
            Make.Add<StadiumCheerController>("Crowd", stadium, "people", new[] { Make.Add<Animator>("Fan", stadium), Make.Add<Animator>("Fan", stadium), Make.Add<Animator>("Fan", stadium) });
            Make.Set(Make.Obj("Viewers", stadium, typeof(Animator), typeof(StadiumVieversController)).GetComponent<StadiumVieversController>(), "delay", 3f);
            GameObject weather = Make.Obj("Weather", city, typeof(CityBehaviour), typeof(LightsBehaviour));
            Make.Set(weather.GetComponent<CityBehaviour>(), "rainLimit", 10);
            Make.Set(weather.GetComponent<LightsBehaviour>(), "commonDelay", 2f);
            MeshRenderer buildings = Make.Add<MeshRenderer>("Buildings", city);
            // Each Paint call makes its own material, so the buildings and the sky never share
            // one.
            buildings.sharedMaterial = Paint("_Color", Color.white);
            Make.Add<NightController>("Night", city, "buildings", new[] { buildings }, "dayColor", new Color(0.5f, 0.8f, 1f, 1f), "nightColor", new Color(0.05f, 0.05f, 0.2f, 1f));
            MeshRenderer sky = Make.Add<MeshRenderer>("Sky", city);
            sky.sharedMaterial = Paint("_Color1", new Color(0.4f, 0.6f, 1f, 1f));
            // Sets the gradient's second color on the same material that Paint made.
            sky.sharedMaterial.SetColor("_Color2", new Color(1f, 0.8f, 0.6f, 1f));
            sky.gameObject.AddComponent<NightGradient>();
            Make.Add<WeatherController>("Rain", city, "rain", Make.Add<ParticleSystem>("RainDrops", city));
            Make.Obj("Lightning", city, typeof(Animator), typeof(LightningController));
            Make.Obj("StreetLamps", city, typeof(Animator), typeof(StreetLampController));
            Make.Obj("CityCrowd", city, typeof(Animator), typeof(PeopleAnimationController));
            // Two clouds at the same speed, one moving each way.
            foreach (int direction in new[] { 1, -1 })
            {
                Make.Set(Make.Add<SpriteRenderer>("Cloud", city).gameObject.AddComponent<CloudController>(), "speed", 0.3f, "direction", direction);
            }
        }

        private static Material Paint(string property, Color color)
        {
            Material material = new Material(new Shader("Sprites/Default"));
            material.SetColor(property, color);
            return material;
        }

        /// <summary>The score, the coins and the pause button over the game.</summary>
        private static void Hud()
        {
            GameObject hud = Make.Obj("GameplayInterface", null, typeof(Canvas));
            GameObject currency = Make.Obj("Currency", hud.transform);
            // Kept so the same counter can be handed to GameplayInterfaceController.
            DorraniaSoftCurrencyCounter counter = Make.Set(currency.AddComponent<DorraniaSoftCurrencyCounter>(), "autoUpdate", true,
                "icon", Make.Image("CurrencyIcon", currency.transform), "field", Make.Text("CurrencyAmount", currency.transform));
            // Tapping Pause calls HCommon.Game.PauseGame directly.
            Make.Button("Pause", hud.transform, HCommon.Game.PauseGame);
            // colorizedImages gets an empty array rather than null, and the score field starts at
            // 0.
            Make.Set(hud.AddComponent<GameplayInterfaceController>(), "scoreField", Make.Text("Score", hud.transform, "0"), "colorizedImages", new Image[0],
                "defaultFont", Make.Font("DefaultFont"), "softCurrencyCounter", counter);
        }

        /// <summary>The ball skins in the order of the shop's ids, each with its fire.</summary>
        private static BallsAsset Balls()
        {
            List<Ball> balls = new List<Ball>();
            using (Engine.BuildingAssets())
            {
                // Ids 1 to 3 match the one-based ball ids of the save, so id N lands at index N-1
                // of the list.
                for (int id = 1; id <= 3; id++)
                {
                    Ball skin = Make.Obj("Ball" + id, null, typeof(SpriteRenderer), typeof(Ball)).GetComponent<Ball>();
                    // Each skin has a normal sprite, a Fire sprite and its own Fire particle
                    // system as a child.
                    balls.Add(Make.Set(skin, "ballSkin", Make.Sprite("Ball" + id), "invertedBallSkin", Make.Sprite("Ball" + id + "Fire"), "particles", Make.Add<ParticleSystem>("Fire", skin)));
                }
            }

            // The list goes into a ScriptableObject made at run time, which the ball's Skin holds
            // as balls.
            return Make.Set(ScriptableObject.CreateInstance<BallsAsset>(), "balls", balls);
        }

        /// <summary>A basket: its two sensors, a ball through the top one then the bottom one scores, and its rim and board.</summary>
        private static GameObject Basket()
        {
            GameObject basket = Make.Obj("Basket", null, typeof(BasketBehaviours));
            // The Burst system has no parent; BasketBehaviours plays a copy of it at the basket's
            // position, so this one stays where it is.
            Make.Set(basket.GetComponent<BasketBehaviours>(), "destroyParticle", Make.Add<ParticleSystem>("Burst", null));
            GameObject sensors = Make.Obj("Sensors", basket.transform, typeof(ScoreTriggerController));
            // Top and Bottom sit 0.3 above and below the sensors' origin, 0.6 apart.
            Make.Obj("Top", sensors.transform, typeof(BoxCollider2D), typeof(ScoreTrigger)).GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.3f);
            Make.Obj("Bottom", sensors.transform, typeof(BoxCollider2D), typeof(ScoreTrigger)).GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.3f);
            // Only the two sensors carry a BoxCollider2D under Sensors, so exactly those two
            // become triggers.
            foreach (BoxCollider2D sensor in sensors.GetComponentsInChildren<BoxCollider2D>())
            {
                sensor.isTrigger = true;
            }

            // Rim and Board share one tag, so whatever checks it treats them alike.
            Make.Obj("Rim", basket.transform, typeof(BoxCollider2D), typeof(HingeJoint2D), typeof(RingController)).tag = "Tag5";
            Make.Obj("Board", basket.transform, typeof(BoxCollider2D), typeof(BoardController)).tag = "Tag5";
            Make.Obj("Net", basket.transform, typeof(Cloth), typeof(NetCollideSetter));
            return basket;
        }
    }
}
