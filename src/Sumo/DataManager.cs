/*
 * Loads three XML tables from Content/Data and answers lookups from them: ShipList holds the ships
 * in file order, and two dictionaries map actor classes and glove names to their data. LoadContent
 * clears each table before refilling it, so a second call replaces the data rather than adding to
 * it. Lookups belong after LoadContent, since before it ShipList is empty and both dictionaries
 * hold nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// The game's data tables, read from Content/Data: the ships players can choose (Ships.xml),
    /// each actor class's size and physics (ActorData.xml) and the glove's punch
    /// (BoxingGloveData.xml).
    /// </summary>
    public class DataManager
    {
        private SumoGame _game;

        private readonly Dictionary<ActorClass, ActorData> _actorData = new Dictionary<ActorClass, ActorData>();

        private readonly Dictionary<string, BoxingGloveData> _boxingGloveData = new Dictionary<string, BoxingGloveData>();

        /// <summary>
        /// One shared instance answers every class that has no entry, so a change to it shows up
        /// for all such classes.
        /// </summary>
        private static readonly ActorData DefaultActorData = new ActorData();

        public DataManager(SumoGame game)
        {
            _game = game;
        }

        public List<ShipData> ShipList { get; } = new List<ShipData>();

        public void LoadContent()
        {
            string folder = Platform.Content + "/Data/";

            ShipList.Clear();
            foreach (XElement e in XDocument.Load(folder + "Ships.xml").Root.Elements("Ship"))
            {
                ShipList.Add(new ShipData { Name = (string)e.Attribute("Name"), TextureAsset = (string)e.Attribute("TextureAsset") });
            }

            _actorData.Clear();
            foreach (XElement e in XDocument.Load(folder + "ActorData.xml").Root.Elements("Actor"))
            {
                ActorData data = new ActorData();
                // BaseSize falls back to 1 by 1 when the attribute is missing; the other numbers
                // pass the value a new ActorData already holds as the second argument.
                data.BaseSize = ConversionHelper.ToVector2((string)e.Attribute("BaseSize") ?? "1, 1");
                data.CollisionRadius = ConversionHelper.ToFloat((string)e.Attribute("CollisionRadius"), data.CollisionRadius);
                data.Mass = ConversionHelper.ToFloat((string)e.Attribute("Mass"), data.Mass);
                data.Drag = ConversionHelper.ToFloat((string)e.Attribute("Drag"), data.Drag);
                data.TextureAsset = (string)e.Attribute("TextureAsset");
                // Enum.Parse throws for a Class that names no ActorClass; a class listed twice
                // keeps its last entry, because the indexer overwrites.
                _actorData[(ActorClass)Enum.Parse(typeof(ActorClass), (string)e.Attribute("Class"))] = data;
            }

            _boxingGloveData.Clear();
            foreach (XElement e in XDocument.Load(folder + "BoxingGloveData.xml").Root.Elements("BoxingGloveData"))
            {
                // Glove entries are keyed by Name, and a repeated name keeps the later entry.
                _boxingGloveData[(string)e.Attribute("Name")] = new BoxingGloveData
                {
                    Speed = ConversionHelper.ToFloat((string)e.Attribute("Speed")),
                    Damage = ConversionHelper.ToFloat((string)e.Attribute("Damage")),
                    MaxPunchingTicks = ConversionHelper.ToInt((string)e.Attribute("MaxPunchingTicks")),
                    MaxRechargingTicks = ConversionHelper.ToInt((string)e.Attribute("MaxRechargingTicks"))
                };
            }
        }

        /// <summary>
        /// A class missing from the data gets a 1 by 1 actor of radius 0.5 and mass 1.
        /// </summary>
        public ActorData ActorData(ActorClass actorClass)
        {
            ActorData data;
            return _actorData.TryGetValue(actorClass, out data) ? data : DefaultActorData;
        }

        public BoxingGloveData BoxingGloveData(string name)
        {
            // The dictionary indexer throws KeyNotFoundException for a name the file did not list.
            return _boxingGloveData[name];
        }

        /// <summary>
        /// The ship of that name, or the first ship for an unknown name.
        /// </summary>
        public ShipData GetShip(string name)
        {
            // Find returns null when no ship matches, so ?? picks the first ship; with no ships
            // loaded, ShipList[0] throws.
            return ShipList.Find(s => s.Name == name) ?? ShipList[0];
        }
    }
}
