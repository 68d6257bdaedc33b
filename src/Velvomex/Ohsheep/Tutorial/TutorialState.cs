/*
 * Tutorial steps in order; each int value indexes the tutorial bubble parts' stateObjects.
 */
namespace Velvomex.Ohsheep.Tutorial
{
    public enum TutorialState
    {
        Intro1,
        Intro2,
        Clicker,
        RoamingFlock,
        ShearingCenter1,
        ShearingCenter2,
        ShearingCenter3,
        LastStep
    }
}
