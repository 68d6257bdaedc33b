/*
 * Bubble model part: UpdateModel shows only the given state's object and hides the others.
 */
namespace Velvomex.Ohsheep.Views
{
    using Tutorial;

    public class TutorialBubbleModelController : TutorialBubblePartController
    {
        public void UpdateModel(TutorialState state)
        {
            ShowState(state);
        }
    }
}
