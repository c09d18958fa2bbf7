/*
 * Nine achievement kinds, each named for a goal: completing levels, timed runs, carrying crystals,
 * shooting swarmers in succession or scoring points.
 */
namespace Sumo
{
    public enum AchievementType
    {       
        CompleteLevel5,
        CompleteLevel5BothWorlds,
        Complete3LevelsUnder25Seconds,
        Complete3LevelsUnder40SecondsBothWorlds,
        Carry5Crystals,
        Carry10Crystals,
        Shoot15SwarmersInSuccession,
        Score20000Points,
        Score40000Points,
    }
}
