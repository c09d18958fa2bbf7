namespace BloomPostprocess
{
    /// <summary>
    /// Class holding all the settings relating to bloom, to make it easy to
    /// tweak parameters and create different bloom styles.
    /// </summary>
    public class BloomSettings
    {
        #region Fields

        public readonly string Name;

        public readonly float BloomThreshold;
        public readonly float BlurAmount;
        public readonly float BloomIntensity;
        public readonly float BaseIntensity;

        public readonly float BloomSaturation;
        public readonly float BaseSaturation;

        #endregion

        /// <summary>
        /// Initializes a new instance of the BloomSettings class.
        /// </summary>
        public BloomSettings( string name, float bloomThreshold, float blurAmount,
                              float bloomIntensity, float baseIntensity,
                              float bloomSaturation, float baseSaturation )
        {
            // Constructor arguments follow the same column order as the preset table below:
            // threshold, blur, bloom intensity, base intensity, bloom saturation, base saturation.
            Name = name;
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }


        /// <summary>
        /// Table of preset bloom settings.
        /// </summary>
        public static BloomSettings[] PresetSettings =
        {
            new BloomSettings( "Splash",   0.1f,  2, 1.5f,  1, 1.5f, 1.5f),
            new BloomSettings( "Low",      0.05f, 2, 1.25f, 1, 1f, 1),
            new BloomSettings( "Medium",   0.85f, 3, 1.5f,  1, 1.1f, 1.2f),
            new BloomSettings( "High",     0.085f, 2, 1.25f, 1, 1f, 1),
        };

        /// <summary>
        /// The named accessors index PresetSettings by position. Inserting or reordering table
        /// entries changes what each name returns.
        /// </summary>
        public static BloomSettings Splash { get { return PresetSettings[0]; } }
        public static BloomSettings Low { get { return PresetSettings[1]; } }
        public static BloomSettings Medium { get { return PresetSettings[2]; } }
        public static BloomSettings High { get { return PresetSettings[3]; } }
    }
}
