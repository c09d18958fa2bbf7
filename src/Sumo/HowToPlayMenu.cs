/*
 * Builds a static instructions screen. It has centred caption labels, a row of ten powerup images
 * with a name label under each, three group labels below those names, and a single back button.
 * Each control is created, styled, positioned and then registered with AddControl. Several
 * positions and styles are copied from controls set up earlier, so the order of the steps matters.
 * The back button and the inherited back handling both end in OnBack, which closes the menu.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
   public class HowToPlayMenu : Menu
   {
      /// <summary>
      /// All layout happens here, once. Nothing is repositioned later, so every coordinate below is
      /// final.
      /// </summary>
      public HowToPlayMenu(SumoGame game, string title)
         : base(game, title)
      {
         // Shared by the three point-value labels only. The other captions keep the FontSize
         // inherited from Menu.
         Vector2 captionFontSize = new Vector2(1.5f);

         // Created early but configured near the end, after every other control is laid out.
         TextButtonControl backButton = new TextButtonControl(_game);

         // Nine labels in fixed slots: 0–2 are sentences, 3–5 are point values, and 6–8 name those
         // values. The index-based assignments below rely on this count.
         System.Collections.Generic.List<LabelControl> captionLabels = new System.Collections.Generic.List<LabelControl>();
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));
         captionLabels.Add(new LabelControl(_game));

         // setup the caption labels
         foreach (LabelControl label in captionLabels)
         {
            // These are defaults only. Slots 3–8 override size and tint afterwards, so this loop
            // must run first.
            label.Font = _bitmapFont;
            label.FontSize = FontSize;
            label.Tint = LabelColour;
            label.TextAlign = TextAlign.Centre;
         }

         captionLabels[0].Text = "Shoot and punch your opponents to kill them";
         captionLabels[0].Position = new Vector2(0, 5.5f);

         captionLabels[1].Text = "collect powerups to temporarily upgrade your ship";
         captionLabels[1].Position = new Vector2(0f, 3.5f);

         captionLabels[2].Text = "achieve the most kills to win the match";
         captionLabels[2].Position = new Vector2(0f, -2.5f);

         // shot, punch, and ko-punch point labels
         captionLabels[3].Text = "???";
         captionLabels[3].Position = new Vector2(-5f, -4f);
         // Labels 4 and 5 copy this size and tint, so changing it here restyles all three values.
         captionLabels[3].FontSize = captionFontSize;
         captionLabels[3].Tint = Colour.White;

         captionLabels[4].Text = "100";
         captionLabels[4].Position = new Vector2(0f, -4f);
         // Copied from label 3 rather than set directly, which keeps the three values styled
         // alike.
         captionLabels[4].FontSize = captionLabels[3].FontSize;
         captionLabels[4].Tint = captionLabels[3].Tint;

         captionLabels[5].Text = "250";
         captionLabels[5].Position = new Vector2(5f, -4f);
         captionLabels[5].FontSize = captionLabels[3].FontSize;
         captionLabels[5].Tint = captionLabels[3].Tint;

         // caption the above points
         captionLabels[6].Text = "shot";
         captionLabels[6].Position = new Vector2(-5f, -5f);
         // The caption style is set once here. Labels 7 and 8 copy it, and the powerup and group
         // labels use the same expression.
         captionLabels[6].FontSize = SmallFontSize * .8f;
         captionLabels[6].Tint = CaptionColour;

         captionLabels[7].Text = "punch";
         captionLabels[7].Position = new Vector2(0f, -5);
         captionLabels[7].FontSize = captionLabels[6].FontSize;
         captionLabels[7].Tint = captionLabels[6].Tint;

         captionLabels[8].Text = "k.o. punch";
         captionLabels[8].Position = new Vector2(5f, -5f);
         captionLabels[8].FontSize = captionLabels[6].FontSize;
         captionLabels[8].Tint = captionLabels[6].Tint;

         // create the powerup images
         System.Collections.Generic.List<ImageControl> powerupImages = new System.Collections.Generic.List<ImageControl>();
         // Ten images. The centring expression below and the name and group label indices all
         // assume this count and order.
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));
         powerupImages.Add(new ImageControl(_game));

         // setup the powerup images and their positions
         powerupImages[0].TextureInfo = _game.TextureManager.GetTextureInfo("MachineGunPowerup");
         powerupImages[1].TextureInfo = _game.TextureManager.GetTextureInfo("ShotgunPowerup");
         powerupImages[2].TextureInfo = _game.TextureManager.GetTextureInfo("LaserPowerup");
         powerupImages[3].TextureInfo = _game.TextureManager.GetTextureInfo("RailgunPowerup");
         powerupImages[4].TextureInfo = _game.TextureManager.GetTextureInfo("HomingPowerup");
         powerupImages[5].TextureInfo = _game.TextureManager.GetTextureInfo("FlameThrowerPowerup");
         powerupImages[6].TextureInfo = _game.TextureManager.GetTextureInfo("BombPowerup");
         powerupImages[7].TextureInfo = _game.TextureManager.GetTextureInfo("HealthPowerup");
         powerupImages[8].TextureInfo = _game.TextureManager.GetTextureInfo("ImmunePowerup");
         powerupImages[9].TextureInfo = _game.TextureManager.GetTextureInfo("LightningPowerup");

         float newSize = 2;
         float gap = 0.99752F;

         // Worked through with Count 10: 10·2 + 7·0.99752 = 26.98264, halved to 13.49132. The
         // first image starts at X = -13.49132, and each later one moves 2.99752 to the right. The
         // tenth lands at about 13.486.
         Vector2 imagePos = new Vector2(-(powerupImages.Count * newSize + (powerupImages.Count - 3) * gap) / 2, 1.75f);
         foreach (ImageControl image in powerupImages)
         {
            image.Position = imagePos;
            image.Size = new Vector2(newSize);
            image.Tint = Colour.White;

            // Uses the Size just assigned, so Size must be set before this step. The next image's
            // X is this one's X plus its width plus the gap.
            imagePos.X += image.Size.X + gap;
         }

         System.Collections.Generic.List<LabelControl> powerupLabels = new System.Collections.Generic.List<LabelControl>();

         // setup the powerup labels and their positions
         for (int i = 0; i < powerupImages.Count; i++)
         {
            powerupLabels.Add(new LabelControl(_game));
            // Copies the X of the matching image, so the images must already be positioned when
            // this loop runs.
            powerupLabels[i].Position = new Vector2(powerupImages[i].Position.X, 0f);
            powerupLabels[i].Font = _bitmapFont;
            powerupLabels[i].FontSize = SmallFontSize * .8f;
            powerupLabels[i].Tint = CaptionColour;
            powerupLabels[i].TextAlign = TextAlign.Centre;
         }

         // These texts follow the texture order above. For example, slot 7 shows "Shield" under
         // the health texture.
         powerupLabels[0].Text = "Machine";
         powerupLabels[1].Text = "Shotgun";
         powerupLabels[2].Text = "Laser";
         powerupLabels[3].Text = "Railgun";
         powerupLabels[4].Text = "Homing";
         powerupLabels[5].Text = "Flame";
         powerupLabels[6].Text = "Bomb";
         powerupLabels[7].Text = "Shield";
         powerupLabels[8].Text = "Immune";
         powerupLabels[9].Text = "Lightning";

         // add 'Gun', 'Missiles', and 'Replenish'
         System.Collections.Generic.List<LabelControl> primaryLabels = new System.Collections.Generic.List<LabelControl>();
         // Three group labels, one for each image group: guns start at image 0, missiles at image
         // 4, and replenish items at image 7.
         for (int i = 0; i < 3; i++)
         {
            primaryLabels.Add(new LabelControl(_game));
            primaryLabels[i].Font = _bitmapFont;
            primaryLabels[i].FontSize = SmallFontSize * .8f;
            primaryLabels[i].Tint = CaptionColour;
            primaryLabels[i].TextAlign = TextAlign.Centre;
         }

         primaryLabels[0].Text = "Gun";
         // Placed one font height (FontSize.Y) lower than the first name label of its group, at
         // that label's X. For Gun this gives Y = 0 - FontSize.Y.
         primaryLabels[0].Position = new Vector2(powerupLabels[0].Position.X, powerupLabels[0].Position.Y - primaryLabels[0].FontSize.Y);

         primaryLabels[1].Text = "Missiles";
         primaryLabels[1].Position = new Vector2(powerupLabels[4].Position.X, powerupLabels[4].Position.Y - primaryLabels[1].FontSize.Y);

         primaryLabels[2].Text = "Replenish";
         primaryLabels[2].Position = new Vector2(powerupLabels[7].Position.X, powerupLabels[7].Position.Y - primaryLabels[2].FontSize.Y);

         // setup the backbutton
         backButton.Position = new Vector2(0f, -6f);
         backButton.Text = "back";
         // Clicking goes through BackButtonClick to OnBack, so clicking and the menu's own back
         // action behave the same way.
         backButton.Click += new System.EventHandler(this.BackButtonClick);
         backButton.Font = _bitmapFont;
         backButton.FontSize = FontSize;
         backButton.Tint = StandardColour;
         backButton.TextAlign = TextAlign.Centre;
         backButton.HelpText = "return to the previous menu";

         foreach (LabelControl label in captionLabels)
         {
            // Every label and image is passed -1, while only the back button is passed 0.
            AddControl(label, -1);
         }

         foreach (ImageControl image in powerupImages)
         {
            AddControl(image, -1);
         }

         foreach (LabelControl label in powerupLabels)
         {
            AddControl(label, -1);
         }

         foreach (LabelControl label in primaryLabels)
         {
            AddControl(label, -1);
         }

         // Added last, after all the other controls.
         AddControl(backButton, 0);
      }

      /// <summary>
      /// Closes this menu and reports the back request as handled by returning true.
      /// </summary>
      protected override bool OnBack()
      {
         Close();

         return true;
      }

      private void BackButtonClick(object sender, System.EventArgs e)
      {
         // The true result of OnBack is discarded here, because a click handler has nothing to
         // report it to.
         OnBack();
      }
   }
}
