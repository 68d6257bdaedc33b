/*
 * Shows and hides the tutorial character's speech bubble, HUD parts and pointing hands for the
 * tutorial controller, which also uses this MonoBehaviour to host its coroutines.
 * ShowCharacterSpeechBubble caches the bubble layout on first use, sets the text (typed letter by
 * letter for large bubbles, at once for small ones) and slides the pieces in with a DOTween
 * sequence. Large bubbles also show the character, a blocker view and a growing monitor, and end
 * with the big button active; small ones sit lower and leave it off. Clicks arrive in
 * SpeechBubbleClicked and are passed to the controller.
 */
namespace Velvomex.Ohsheep.Views
{
    using DG.Tweening;
    using Velvomex.Ohsheep.Events;
    using Velvomex.Ohsheep.Game;
    using Velvomex.Ohsheep.Tutorial;
    using Velvomex.Ohsheep.Utils;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class TutorialBubbleViewController : MonoBehaviour
    {
        #region external refs

        [Header("External refs")]
        public UIAnimateHUD uiAnimateHUD;
        public GameObject bigHand;

        #endregion external refs

        #region component refs

        [Header("Component refs")]
        public TutorialBubbleModelController tutorialBubbleModelController;
        public TutorialBubbleCharacterController tutorialBubbleCharacterController;
        public TutorialBubbleIlustrationController tutorialBubbleIlustrationController;

        #endregion component refs

        #region content refs

        [Header("Content refs")]
        public GameObject multipleFingersHand;
        public GameObject bigButtonObject;

        public Transform characterBubbleContainer;

        public RectTransform characterObject;

        public RectTransform bubbleObject;

        public RectTransform bigTextContainer;

        public RectTransform smallTextContainer;

        public Text bigSpeechBubbleText_Normal;

        public Text bigSpeechBubbleText_Outline;

        public Text smallSpeechBubbleText_Normal;

        public Text smallSpeechBubbleText_Outline;

        /// <summary>
        /// Loop flag for StartRobotMonitorAnimation; HideCharacterSpeechBubble clears it.
        /// </summary>
        private bool startRobotMonitorAnimation = false;

        public RectTransform robotMonitor;

        #endregion content refs

        #region private properties

        /// <summary>
        /// Base layout cached by the first ShowCharacterSpeechBubble; normalRect staying zero means
        /// the layout is not yet cached.
        /// </summary>
        Vector2 normalRect = Vector2.zero;
        Vector2 finalRect = Vector2.zero;
        /// <summary>
        /// -27 is used only until the first show replaces it with the character's real x position.
        /// </summary>
        float characterXAxis = -27.0f;
        float containerYAxis;
        float bigBubbleYAxis;
        float smallTextXAxis;
        float largeTextXAxis;
        /// <summary>
        /// Per-call targets recomputed from the cached base, so offsets never pile up across calls.
        /// </summary>
        float bubbleFinalYAxis;
        float characterFinalXAxis;
        RectTransform bubbleTextObject;
        float bubbleTextFinalXAxis;
        /// <summary>
        /// The typing coroutine is stopped before new text is set and on hide, so two typers never
        /// write at once.
        /// </summary>
        Coroutine textTypingCoroutine;

        #endregion private properties

        #region life cycle

        /// <summary>
        /// The subscription follows enable state, and disabling also hides the hand.
        /// </summary>
        private void OnEnable()
        {
            EventManager.HatcheryFillNotification += ShowIdleBigHand;
        }

        private void OnDisable()
        {
            EventManager.HatcheryFillNotification -= ShowIdleBigHand;
            HideBigHand();
        }

        #endregion life cycle

        //////////////////////////////////////////////
        #region public methods

        public void HideHUD()
        {
            uiAnimateHUD.HideHUD();
        }

        public void ShowHUD()
        {
            uiAnimateHUD.SlideHUD();
        }

        public void ShowCharacterSpeechBubble(string messageConstant, TutorialState tutorialState, bool playSound, int soundIndex, bool largeBubble = true, float bgOpacity = 0.65f)
        {
            tutorialBubbleCharacterController.UpdateCharacter(tutorialState);
            string message = Language.Instance.GetText(messageConstant);
            UpdateText(message, largeBubble);

            // Caches the scene layout once. If the bubble's height is 0, the cache stays empty and
            // is retaken on the next call.
            if (normalRect.Equals(Vector2.zero))
            {
                normalRect = new Vector2(0, bubbleObject.rect.height);
                bigBubbleYAxis = bubbleObject.transform.localPosition.y;
                characterXAxis = characterObject.anchoredPosition.x;
                smallTextXAxis = smallTextContainer.anchoredPosition.x;
                largeTextXAxis = bigTextContainer.anchoredPosition.x;
            }

            containerYAxis = 0f;

            finalRect = normalRect;
            bubbleFinalYAxis = bigBubbleYAxis;
            characterFinalXAxis = characterXAxis;

            if (playSound)
            {
                SoundController.PlayTutorialCharacterSound(soundIndex);
            }
            // The character shows only with large bubbles.
            characterObject.gameObject.SetActive(largeBubble);
            if (largeBubble)
            {
                StartCoroutine(StartRobotMonitorAnimation());

                // Large bubbles raise the container to y = 30. Small ones keep 0 but lower the
                // bubble by 90 and shift the character 60 left from the cached base.
                containerYAxis += 30f;

                GameController.SharedInstance.viewController.ShowBlockerView(bgOpacity);
            }
            else
            {
                bubbleFinalYAxis -= 90;
                characterFinalXAxis -= 60.0f;
            }

            // Coming from hidden, both parts are moved 1000 down so the tweens below slide them up
            // into place; when already shown, they tween from where they are.
            if (characterBubbleContainer.gameObject.activeInHierarchy == false)
            {
                characterBubbleContainer.localPosition -= new Vector3(0, 1000, 0);
                bubbleObject.transform.localPosition -= new Vector3(0, 1000, 0);
            }
            characterBubbleContainer.gameObject.SetActive(true);
            // The button stays off until the last callback of the sequence, and is turned back on
            // only for large bubbles.
            bigButtonObject.SetActive(false);
            bubbleObject.sizeDelta = finalRect;

            // The steps run one after another: character x in 0.03 s, container y in 0.1 s with
            // overshoot, bubble y in 0.1 s, then the model, then the illustration and button. That
            // is about 0.23 s in total.
            var sequence = DOTween.Sequence();
            sequence.Append(characterObject.DOAnchorPosX(characterFinalXAxis, 0.03f, false).SetEase(Ease.Linear));
            sequence.Append(characterBubbleContainer.DOLocalMoveY(containerYAxis, 0.1f, false).SetEase(Ease.OutBack));
            sequence.Append(bubbleObject.transform.DOLocalMoveY(bubbleFinalYAxis, 0.1f, false).SetEase(Ease.Linear));
            sequence.AppendCallback(() =>
            {
                tutorialBubbleModelController.UpdateModel(tutorialState);
            });
            sequence.AppendCallback(() =>
            {
                tutorialBubbleIlustrationController.UpdateIlustration(tutorialState);
                bigButtonObject.SetActive(largeBubble);
            });
        }

        private void UpdateText(string message, bool isLargeBubble = true)
        {
            bigTextContainer.gameObject.SetActive(isLargeBubble);
            smallTextContainer.gameObject.SetActive(!isLargeBubble);
            if (isLargeBubble)
            {
                UpdateOutline(bigSpeechBubbleText_Normal, bigSpeechBubbleText_Outline, message);
            }
            else
            {
                UpdateOutline(smallSpeechBubbleText_Normal, smallSpeechBubbleText_Outline, message, false);
            }
        }

        /// <summary>
        /// The outline text is not used here; only the normal text changes.
        /// </summary>
        private void UpdateOutline(Text normalText, Text outlineText, string message, bool doTypeAnimation = true)
        {
            // Cleared first because the typing coroutine appends to the text.
            normalText.text = string.Empty;

            if (textTypingCoroutine != null) StopCoroutine(textTypingCoroutine);
            if (doTypeAnimation) textTypingCoroutine = StartCoroutine(TextTypingAnimation(message, normalText));
            else normalText.text = message;
        }

        private IEnumerator TextTypingAnimation(string message, Text normalText)
        {
            char[] messagesList = message.ToCharArray();
            // One character every 0.05 s with a sound, so a 40-character message takes about 2 s.
            for (int i = 0; i < messagesList.Length; i++)
            {
                normalText.text += messagesList[i];
                SoundController.PlayCharacterTypeSound();
                yield return new WaitForSeconds(0.05f);
            }
        }

        private IEnumerator StartRobotMonitorAnimation()
        {
            startRobotMonitorAnimation = true;
            // Starts from the monitor's current width, not a stored one, and adds 3 per frame
            // until the flag is cleared.
            float width = robotMonitor.rect.size.x;
            float height = robotMonitor.rect.size.y;
            while (startRobotMonitorAnimation)
            {
                width += 3f;
                robotMonitor.sizeDelta = new Vector2(width, height);
                yield return null;
            }

        }

        private void StopRobotMonitorAnimation()
        {
            startRobotMonitorAnimation = false;
        }


        /// <summary>
        /// Hides everything ShowCharacterSpeechBubble showed, including the blocker view, the
        /// monitor animation and any text still being typed.
        /// </summary>
        public void HideCharacterSpeechBubble()
        {
            StopRobotMonitorAnimation();
            if (textTypingCoroutine != null) StopCoroutine(textTypingCoroutine);

            characterBubbleContainer.gameObject.SetActive(false);
            bigButtonObject.SetActive(false);
            GameController.SharedInstance.viewController.HideBlockerView();

            tutorialBubbleModelController.Hide();
            tutorialBubbleIlustrationController.Hide();
        }

        /// <summary>
        /// Leaves the character, container and blocker view in place; the house steps use it
        /// between bubbles.
        /// </summary>
        public void HideSpeechBubbleOnly()
        {
            tutorialBubbleModelController.Hide();
            bigButtonObject.SetActive(false);
        }

        public void HideUpperHUd()
        {
            uiAnimateHUD.HideUpperHUD();
        }

        public void ShowUpperHud()
        {
            uiAnimateHUD.ShowUpperHUD();
        }

        public void HideClicker()
        {
            uiAnimateHUD.HideClicker();
        }

        public void ShowClicker()
        {
            uiAnimateHUD.ShowClicker();
        }

        public void SpeechBubbleClicked()
        {
            // Forwards the click to the controller through GameController.SharedInstance.
            GameController.SharedInstance.tutorialController.SpeechBubbleClicked();
        }

        public void ShowIdleBigHand()
        {
            ShowBigHand();
            // HideBigHand is called by name through Invoke, so renaming it stops this call from
            // working. A pending hide from an earlier notification is cancelled first, so the hand
            // stays five seconds after the latest one.
            CancelInvoke("HideBigHand");
            Invoke("HideBigHand", 5.0f);
        }

        public void ShowBigHand()
        {
            // The hand is not shown while a tab panel is open.
            if (!GameController.SharedInstance.IsTabPanelOpen())
            {
                bigHand.SetActive(true);
            }
        }

        public void HideBigHand()
        {
            bigHand.SetActive(false);
        }

        public void ShowMultipleFingerHand()
        {
            multipleFingersHand.SetActive(true);
        }

        public void HideMultipleFingerHand()
        {
            multipleFingersHand.SetActive(false);
        }

        #endregion public methods
    }
}
