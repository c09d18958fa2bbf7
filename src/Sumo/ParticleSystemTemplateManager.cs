/*
 * Parses each Template element into a ParticleSystemTemplate and keeps it by its Name. GetTemplate
 * then hands out that same object to every caller, so a change to one template is seen by every
 * caller holding it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sumo
{
    /// <summary>
    /// Loads the particle system templates from Content/Data/ParticleTemplates.xml: one Template
    /// element each, its attributes named like the template's fields. The emitter is a rectangle
    /// (ParticleRectEmitter) set from EmitterData "width,height".
    /// </summary>
    public class ParticleSystemTemplateManager
    {
        private SumoGame _game;

        private readonly Dictionary<string, ParticleSystemTemplate> _templates = new Dictionary<string, ParticleSystemTemplate>();

        public ParticleSystemTemplateManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
            // Clearing first lets LoadContent run again without keeping templates that are no
            // longer in the file.
            _templates.Clear();
            foreach (XElement e in XDocument.Load(Platform.Content + "/Data/ParticleTemplates.xml").Root.Elements("Template"))
            {
                // The function f hands ConversionHelper.ToFloat the attribute's text, or null when
                // the attribute is absent, together with a default.
                Func<string, float, float> f = (name, value) => ConversionHelper.ToFloat((string)e.Attribute(name), value);
                ParticleSystemTemplate t = new ParticleSystemTemplate();
                t.Name = (string)e.Attribute("Name");
                t.TextureAsset = (string)e.Attribute("TextureAsset") ?? t.TextureAsset;
                t.EmissionResidue = f("EmissionResidue", 0);
                t.EmissionRate = f("EmissionRate", 0);
                // Fields that start with a non-zero value pass that initial value as the default.
                t.LifeMin = f("LifeMin", t.LifeMin);
                t.LifeMax = f("LifeMax", t.LifeMax);
                t.SpeedMin = f("SpeedMin", 0);
                t.SpeedMax = f("SpeedMax", 0);
                t.Direction = f("Direction", 0);
                t.Spread = f("Spread", t.Spread);
                t.Drag = f("Drag", 0);
                // Gravity and StartColour are converted with no default of their own. EndColour,
                // by contrast, keeps transparent black when its attribute is absent.
                t.Gravity = ConversionHelper.ToVector2((string)e.Attribute("Gravity"));
                t.StartColour = ConversionHelper.ToColour((string)e.Attribute("StartColour"));
                t.EndColour = e.Attribute("EndColour") == null ? t.EndColour : ConversionHelper.ToColour((string)e.Attribute("EndColour"));
                t.StartSize = f("StartSize", t.StartSize);
                t.EndSize = f("EndSize", t.EndSize);
                t.Emitter = new ParticleRectEmitter();
                // Without EmitterData the emitter is given "0,0", a rectangle of no width or
                // height.
                t.Emitter.SetData((string)e.Attribute("EmitterData") ?? "0,0");
                // The indexer is used rather than Add, so a later template with the same name
                // replaces an earlier one. A missing Name attribute gives a null key, and the
                // dictionary throws.
                _templates[t.Name] = t;
            }
        }

        public ParticleSystemTemplate GetTemplate(string name)
        {
            // An unknown name throws KeyNotFoundException rather than returning null.
            return _templates[name];
        }
    }
}
