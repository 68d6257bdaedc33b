/*
 * Bubble illustration part: UpdateIlustration shows only the given state's object and hides the
 * others.
 */
namespace Velvomex.Ohsheep.Views
{
    using Tutorial;

    public class TutorialBubbleIlustrationController : TutorialBubblePartController
    {
        public void UpdateIlustration(TutorialState state)
        {
            ShowState(state);
        }
    }
}
