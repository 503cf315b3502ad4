/*
 * Switches the city between its day and night looks in answer to the day and night events. Night
 * halves each building colour and fades the camera background to nightColor over one second.
 * Street lamps turn on five seconds later. Day tweens the buildings to white and the background to
 * dayColor, and switches the lamps off.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

namespace H.Games.Bouncy
{
    public class NightController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction setDay;
        UnityEngine.Events.UnityAction setNight;

        public Transform bg;
        public SpriteRenderer buildingsFront;
        public SpriteRenderer buildingsBack;
        public SpriteRenderer court;
        public SpriteRenderer[] clouds;
        public float nightSpeed;
        public MeshRenderer[] buildings;
        public Color dayColor;
        public Color nightColor;

        private void Awake()
        {
            setDay = new UnityEngine.Events.UnityAction(SetDay);
            setNight = new UnityEngine.Events.UnityAction(SetNight);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.SET_DAY, setDay);
            EventManager.StartListening(AnimationsEvents.SET_NIGHT, setNight);
        }
        
        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.SET_DAY, setDay);
            EventManager.StopListening(AnimationsEvents.SET_NIGHT, setNight);
        }

        void Start()
        {
            for(int i =0; i < buildings.Length; i++)
            {
                // Each renderer gets its own copy of its material, so the colour tweens change
                // only these renderers and not the shared asset.
                var _material = new Material(buildings[i].sharedMaterial);
                buildings[i].sharedMaterial = _material;
            }

            Camera.main.backgroundColor = dayColor;

        }

        void SetNight()
        {
            nightSpeed = 3;

            for (int i = 0; i < buildings.Length; i++)
            {
                // Dividing a colour scales all four channels, so white (1,1,1,1) becomes
                // (0.5,0.5,0.5,0.5). The start colour is read when this call is made.
                buildings[i].sharedMaterial.DOColor((buildings[i].sharedMaterial.GetColor("_Color") / 2), "_Color", 1.0f);
            }

            Camera.main.DOColor(nightColor, 1.0f);

            StartCoroutine("LightsOn");
        }

        void SetDay()
        {
            nightSpeed = 20;

            EventManager.TriggerEvent(CityEvents.STREET_LAMP_OFF);

            for (int i = 0; i < buildings.Length; i++)
            {
                buildings[i].sharedMaterial.DOColor(Color.white, "_Color", 1.0f);
            }

            Camera.main.DOColor(dayColor, 1.0f);

            // Stops LightsOn if day returns within its five second wait, so the lamps do not
            // switch on in daytime.
            StopAllCoroutines();
        }

        IEnumerator LightsOn()
        {
            yield return new WaitForSeconds(5.0f);

            EventManager.TriggerEvent(CityEvents.STREET_LAMP_ON);
        } 
    }
}
