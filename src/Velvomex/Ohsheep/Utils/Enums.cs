/*
 * Enums shared by the HUD and its notifications. TabViewController uses the int values of
 * HUDTabButtons and HudView to index its tabs and hudViews arrays. Reordering or inserting members
 * therefore changes which object opens.
 */
namespace Velvomex.Ohsheep.Utils
{
    public enum NotificationType
    {
        EpicResearchNotification,
        PuzzlePieceFoundNotification,
        ShareScreenShotNotification,
        ViralityOnBoardingNotification,
        HatcheryFillNotification,
        StarterPackNotification,
        ResearchNotification,
        HouseFullNotification,
        ShippingNotification,
        HatcheryEmptyNotification
    }

    public enum NotificationViewType
    {
        GeneralView,
        PuzzlePieceFoundView,
        MapScreenShotView,
        ViralityOnBoardingView
    }

    public enum RewardType
    {
        GoldenWool,
        Cash
    }

    public enum HudView
    {
        BuildView
    }

    public enum HUDTabButtons
    {
        Research,
        Build
    }

    public enum BuildViews
    {
        House,
        Shipping
    }
}
