/*
 * Drives the idle animations of the main menu scene. Awake turns on the fixed water objects. Start
 * then launches independent coroutines for the indicator, the arm, the green light, every lamp,
 * every water bank and two spark chains. Each coroutine ends by starting a fresh copy of itself,
 * so all of them loop with their own random timing while this component stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.MainMenu
{
    public class MainMenuAnimationController : MonoBehaviour
    {
        [SerializeField]
        List<GameObject> _fixedWater = new List<GameObject>();

        [SerializeField]
        private List<MainMenuLampLights> _lamps = new List<MainMenuLampLights>();
        [SerializeField]
        private GameObject _indicator;
        [SerializeField]
        private GameObject _arm;
        [SerializeField]
        private MeshRenderer _greenIndicator;
        [SerializeField]
        private List<MainMenuWaterLevel> _banksWithWater = new List<MainMenuWaterLevel>();
        [SerializeField]
        private List<Transform> _sparksSpawn = new List<Transform>();
        [SerializeField]
        private Transform _sparksParent;
        [SerializeField]
        private GameObject _sparksPrefab;


        private void Awake()
        {
            _fixedWater.ForEach(a => { a.SetActive(true); });
        }
        private void Start()
        {
            StartCoroutine(IndicatorRotate());
            StartCoroutine(ArmRotate());
            StartCoroutine(GreenIndicator());
            _lamps.ForEach(a => { StartCoroutine(a.TurningLight()) ; });
            _banksWithWater.ForEach(a => { StartCoroutine(a.WaterLeveling()); });
            // Two independent chains run, so up to two sparks can appear within one random
            // interval.
            StartCoroutine(Sparks());
            StartCoroutine(Sparks());
        }

        private IEnumerator IndicatorRotate()
        {
            // The wait is 2–3 s and the tween lasts 1 s, so a new rotation never overlaps the
            // previous one.
            yield return new WaitForSeconds(Random.Range(2f, 3f));
            LeanTween.rotate(_indicator,new Vector3(0, 0, Random.Range(-50f,65f)),1).setEase(LeanTweenType.easeOutBack);
            StartCoroutine("IndicatorRotate");
        }
        private IEnumerator ArmRotate()
        {
            // The 2 s tween starts first and the wait is 3–5 s, so each swing finishes before the
            // next one begins.
            LeanTween.rotate(_arm, new Vector3(0,0,Random.Range(-90f, 0f)),2).setEase(LeanTweenType.easeInQuad);
            yield return new WaitForSeconds(Random.Range(3f,5f));
            StartCoroutine("ArmRotate");
        }
        private IEnumerator GreenIndicator()
        {
            yield return new WaitForSeconds(Random.Range(1f, 4f));
            // Toggling the renderer makes the light alternate on and off every 1–4 s.
            _greenIndicator.enabled = !_greenIndicator.enabled ;
            StartCoroutine("GreenIndicator");
        }
        private IEnumerator Sparks()
        {
            yield return new WaitForSeconds(Random.Range(0.2f,2));
            // Integer Random.Range excludes the upper bound, so the index is always valid. The
            // list must hold at least one spawn point.
            var spawnPoint = Random.Range(0, _sparksSpawn.Count);
            var spark = Instantiate(_sparksPrefab, _sparksSpawn[spawnPoint].position,_sparksPrefab.transform.rotation);
            spark.transform.parent = _sparksParent;

            StartCoroutine(Sparks());
        
        }
    }

}
