namespace Sumo
{
    /// <summary>
    /// A ship players can choose: its name and its texture-info name.
    /// </summary>
    public class ShipData
    {
        public string Name;

        public string TextureAsset;
    }
}
