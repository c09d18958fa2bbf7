/*
 * Three difficulty levels in rising order: Easy 0, Medium 1, Hard 2.
 */
namespace Sumo
{
    public enum Difficulty
    {
        Easy,
        Medium,
        Hard
    }
}
