/*
 * Button that repeats the guide's riddle when pressed and pulses its sprites to draw attention. A
 * timer counts up every frame and is reset whenever any quest object completes. After
 * _glowingWaitTime seconds without a reset, it pulses the sprites between the start and glow
 * colors.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Game
{
    public class RepeatRiddleButton : AbstractButton
    {
        [SerializeField]
        private List<tk2dSprite> _sprites;

        private float _timer;

        [SerializeField]
        private Color _startColor;

        [SerializeField]
        private Color _glowColor;

        [SerializeField]
        private float _glowingWaitTime = 8f;

        [SerializeField]
        private int _glowingCount = 3;

        protected override void OnEnable()
        {
            base.OnEnable();
            AbstractQuestObject.OnComplete += QuestObjectComplete;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            AbstractQuestObject.OnComplete -= QuestObjectComplete;
        }

        protected override void ButtonAction()
        {
            BaseQuestManager.RepeatGuidRiddle();
        }

        private void QuestObjectComplete(AbstractQuestObject questObject)
        {
            _timer = 0f;
        }

        private void Update()
        {
            _timer += Time.deltaTime;

            if(_timer > _glowingWaitTime)
            {
                _timer = 0f;
                StartGlowing();
            }
        }

        private void StartGlowing()
        {
            // Requests _glowingCount * 2 ping-pong loops of 0.2 s each; with the default of 3,
            // that is 6 loops.
            LeanTween.value(gameObject, _startColor, _glowColor, 0.2f).setLoopCount(_glowingCount * 2).setLoopType(LeanTweenType.pingPong).setOnUpdate((Color color) =>
                {
                    _sprites.ForEach(a => a.color = color);
                });
        }
    }
}
