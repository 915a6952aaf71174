/*
 * Ids of the popups. Each entry's int value comes from its position, starting with None at 0, so
 * inserting an entry in the middle renumbers every later one.
 */
namespace Com
{
    public enum PopupId
    {
        None,
        CommonTips,
        CommonStore,
        CommonSettings,
        CommonAuthors,
        CommonGameLevelComplete,
        CommonAnotherApps,
        CommonChooseDifficulty,
        CommonWffDone,
        CommonAchievementInfo,
        GameLevel1MobilePhoneState1,
        GameLevel1MobilePhoneState2,
        GameLevel1MobilePhoneState3,
        GameLevel1OpenCommodeDrawer,
        GameLevel1MiniGameLamp,
        GameLevel3Puzzle,
        CommonPopupShowAds,
        CommonPopupBuyAllAndroid
    }
}
