using H.Games.Bouncy;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BasketSensorTests : World
    {
        [Fact]
        public void BallThroughTopThenLowerSensorScores()
        {
            if (this.Isolated())
            {
                return;
            }

            int scores = 0;
            new GameObject("EventManager").AddComponent<EventManager>();
            GameObject ball = new GameObject("Ball");
            ball.tag = "Tag1";
            ball.AddComponent<BoxCollider2D>();
            GameObject basket = new GameObject("Basket");
            basket.AddComponent<ScoreTriggerController>();
            Sensor(basket, "Top", 1f);
            Sensor(basket, "Bottom", 0f);
            Engine.Frame();
            EventManager.StartListening("Score", () => scores++);

            Engine.Hit("Ball", "Bottom");
            Engine.Frame();
            Assert.Equal(0, scores);
            Engine.Hit("Ball", "Top");
            Engine.Hit("Ball", "Bottom");
            Engine.Frame();

            Assert.Equal(1, scores);
            Assert.Empty(Engine.Exceptions);
        }

        private static void Sensor(GameObject basket, string name, float y)
        {
            GameObject sensor = new GameObject(name);
            sensor.transform.SetParent(basket.transform, false);
            BoxCollider2D collider = sensor.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            collider.offset = new Vector2(0f, y);
            sensor.AddComponent<ScoreTrigger>();
        }
    }
}
