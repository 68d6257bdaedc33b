/*
 * Bubble character part: UpdateCharacter shows only the given state's object and hides the others.
 */
namespace Velvomex.Ohsheep.Views
{
    using Tutorial;

    public class TutorialBubbleCharacterController : TutorialBubblePartController
    {
        public void UpdateCharacter(TutorialState state)
        {
            ShowState(state);
        }
    }
}
