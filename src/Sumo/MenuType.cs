/*
 * Menu screen identifiers in alphabetical order, with implicit values from AssignTeam 0 to
 * ViewProfile 35. Because the values are positional, adding a screen in the middle renumbers every
 * screen after it.
 */
namespace Sumo
{
    /// <summary>
    /// Identifies each menu screen.
    /// </summary>
    public enum MenuType
    {
        AssignTeam,
        Audio,
        Bots,
        BusyBox,
        ChooseBots,
        ChoosePlayers,
        ConfigureControls,
        Controls,
        Credits,
        EditBot,
        Effects,
        FailedMarketplaceMenu,
        GameOptions,
        HelpAndOptions,
        Heroes,
        HowToPlay,
        Intro,
        Main,
        Manage,
        MessageBox,
        NewBot,
        NewProfile,
        Options,
        Pause,
        PlayerSetup,
        Preferences,
        Profiles,
        Results,
        RetrieveProfile,
        ScreenSize,
        Setup,
        SinglePlayer,
        TeamSetup,
        Video,
        ViewDemo,
        ViewProfile
    }
}
