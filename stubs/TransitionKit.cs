// Stand-in for Prime31's TransitionKit: a transition runs on the frame clock, loads its next
// scene half-way and raises onTransitionComplete when it ends.
using System;
using System.Collections;
using UnityEngine;

namespace Prime31.TransitionKit
{
    public interface TransitionKitDelegate
    {
        int nextSceneIndex { get; }
        float transitionDuration { get; }
    }

    public class PixelateTransition : TransitionKitDelegate
    {
        public enum PixelateFinalScaleEffect { ToPoint, Zoom, Horizontal, Vertical }
        public PixelateFinalScaleEffect finalScaleEffect;
        public int nextScene = -1;
        public float duration = 0.5f;
        public int nextSceneIndex => nextScene;
        public float transitionDuration => duration;
    }

    public class FadeTransition : TransitionKitDelegate
    {
        public float duration = 0.5f;
        public int nextScene = -1;
        public int nextSceneIndex => nextScene;
        public float transitionDuration => duration;
    }

    public class TransitionKit : MonoBehaviour
    {
        public static event Action onTransitionComplete;
        static TransitionKit _instance;

        public static TransitionKit instance
        {
            get
            {
                if (!_instance)
                {
                    GameObject go = new GameObject("TransitionKit");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<TransitionKit>();
                }
                return _instance;
            }
        }

        public void transitionWithDelegate(TransitionKitDelegate transition) => StartCoroutine(Run(transition));

        /// <summary>
        /// Nothing is drawn here, unlike TransitionKit, which renders the pixelate or fade effect;
        /// finalScaleEffect is ignored, and only the timing and the half-way scene load remain.
        /// </summary>
        IEnumerator Run(TransitionKitDelegate t)
        {
            yield return new WaitForSeconds(t.transitionDuration / 2);
            if (t.nextSceneIndex > -1) Engine.LoadScene(t.nextSceneIndex);
            yield return new WaitForSeconds(t.transitionDuration / 2);
            onTransitionComplete?.Invoke();
        }
    }
}
