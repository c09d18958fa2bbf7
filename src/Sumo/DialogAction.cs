/*
 * Dialog outcomes: Select is 0 and Back is 1.
 */
namespace Sumo
{
    public enum DialogAction
    {
        Select,
        Back
    }
}
