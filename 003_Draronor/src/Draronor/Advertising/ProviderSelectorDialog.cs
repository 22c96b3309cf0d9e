/*
 * Debug screen where a developer picks an ad type, toggles which of the discovered providers may
 * be used, and test-shows an ad of that type. Buttons sit at fixed indexes: three type buttons,
 * Show, Close, then fifty provider slots. The slot captions are filled from
 * DebugProviderSelector.Providers, filtered by a substring of each provider's type name. Toggling
 * a provider edits DebugProviderSelector.SelectedProviders and reloads the zones. Button textures
 * are generated at runtime and added to AssetHelper's private asset table through reflection. The
 * result of the last shown ad is drawn in the bottom-right corner.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor.Advertising
{
    /// <summary>
    /// Debug dialog with which developer can select which providers will be used for what zones
    /// </summary>
    public class ProviderSelectorDialog : JalviNoComponent
    {

        /// <summary>
        /// Keys under which the generated button textures are injected into the asset table;
        /// buttons refer to their texture by these keys.
        /// </summary>
        private const string PortraitButtonAssetKey = "_port";
        private const string LandscapeButtonAssetKey = "_land";

        private const int ButtonHeight = 100;
        private const int Margin = 20;
        private const int RadioSize = 50;
        /// <summary>
        /// Number of provider slots created. UpdateProvidersList gives each matching provider its
        /// own slot, so at most this many providers can be listed per ad type.
        /// </summary>
        private const int MaxProviderCount = 50;

        /// <summary>
        /// These indexes must match the order in which CreateButtons adds buttons, because button
        /// clicks and states are looked up by position.
        /// </summary>
        private class ButtonIndexes
        {
            public const int VideoAds = 0;
            public const int InterstitialAds = 1;
            public const int NativeAds = 2;
            public const int ShowAd = 3;
            public const int Close = 4;
            public const int FirstProvider = 5;
        }

        private readonly string _fontAssetKey;

        private Texture2D _radioButtonTexture;
        
        private AdType _selectedAdType;
        /// <summary>
        /// Last value passed to OnAdFinished, drawn as text in Draw.
        /// </summary>
        private bool _lastResult;

        /// <summary>
        /// Base layout sizes; only the portrait mode gets buttons in Initialize, and
        /// GetButtonAssetKey tells the two apart by reference.
        /// </summary>
        private DrawMode _landscapeDrawMode = new DrawMode(1600, 960);
        private DrawMode _portraitDrawMode = new DrawMode(960, 1600);

        private List<AdProvider> _providers = new List<AdProvider>();

        public ProviderSelectorDialog(JalviNo game, string fontAssetKey) : base(game)
        {
            _fontAssetKey = fontAssetKey;
        }
        
        // ReSharper disable once UnusedParameter.Local
        public ProviderSelectorDialog(JalviNo game, string buttonAsset, string fontAsset, float buttonScale = 1, Rectangle? buttonTextRect = null) : base(game)
        {
            _fontAssetKey = fontAsset;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Textures are injected first so the asset keys the buttons use exist. The buttons are
            // then installed, and only after that can UpdateProvidersList write captions into
            // DrawMode.Buttons.
            CreateTextures();
            InitializeDrawMode(_portraitDrawMode, CreateButtons(_portraitDrawMode));

            UpdateProvidersList();
        }
        protected override void OnVisibleChanged(object sender, System.EventArgs args)
        {
            base.OnVisibleChanged(sender, args);

            // Refreshed each time the dialog appears, because Providers grows whenever a zone asks
            // DebugProviderSelector for a provider.
            if (Visible)
            {
                UpdateProvidersList();
            }
        }

        /// <summary>
        /// Show is greyed out when the selected type has no ready ad, and provider slots past the
        /// current list are hidden. Every other button is clickable.
        /// </summary>
        protected override GameButtonState GetButtonState(int button)
        {
            if (button == ButtonIndexes.ShowAd)
            {
                if (IsAdAvailable())
                {
                    return GameButtonState.ClickableNormal;
                }
                else
                {
                    return GameButtonState.NonClickableGrey;
                }
            }

            // With three matching providers, buttons 5, 6 and 7 stay visible, and buttons 8 and
            // above are invisible.
            if (button >= ButtonIndexes.FirstProvider && button - ButtonIndexes.FirstProvider >= _providers.Count)
            {
                return GameButtonState.NonClickableInvisible;
            }
            
            return GameButtonState.ClickableNormal;
        }

        public override void ButtonSelected(int button)
        {
            if (button == ButtonIndexes.VideoAds)
            {
                _selectedAdType = AdType.Video;
                UpdateProvidersList();
            }
            else if (button == ButtonIndexes.InterstitialAds)
            {
                _selectedAdType = AdType.Interstiatial;
                UpdateProvidersList();
            }
            else if (button == ButtonIndexes.NativeAds)
            {
                _selectedAdType = AdType.Native;
                UpdateProvidersList();
            }

            else if (button == ButtonIndexes.ShowAd)
            {
                ShowAd();
            }
            else if (button == ButtonIndexes.Close)
            {
                ChildPopOut();
            }
            else
            {
                // Any button index not handled above is a provider slot; for example, button 6
                // maps to _providers[1]. Clicking it toggles that provider's membership in the
                // shared selection.
                var adProvider = _providers[button - ButtonIndexes.FirstProvider];
                if (DebugProviderSelector.SelectedProviders.Contains(adProvider))
                {
                    DebugProviderSelector.SelectedProviders.Remove(adProvider);
                }
                else
                {
                    DebugProviderSelector.SelectedProviders.Add(adProvider);
                }
                // Triggers a zone reload so the changed selection is used for the next ads picked.
                AdManager.Instance.ReloadZones();
                
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            DrawAllButtons();

            // A radio is drawn only for buttons that DrawRadioForButton finds clickable, so hidden
            // slots get none.
            for (var buttonIndex = 0; buttonIndex < _providers.Count; buttonIndex++)
            {
                DrawRadioForButton(ButtonIndexes.FirstProvider + buttonIndex);
            }

            DrawRadioForButton(ButtonIndexes.VideoAds);
            DrawRadioForButton(ButtonIndexes.InterstitialAds);
            DrawRadioForButton(ButtonIndexes.NativeAds);

            // Drawn inside Bounds, which covers the whole screen including padding, so the text
            // lands in the bottom-right corner.
            batch.DrawWrappedString(_lastResult.ToString(), Bounds(),
                FontMode.RightJustify, VerticalAlign.Bottom, Color.White, false, AssetHelper.GetBMFont(_fontAssetKey));
        }
        private void DrawRadioForButton(int button)
        {
            // Greyed-out or invisible buttons get no radio.
            if (GetButtonState(button) != GameButtonState.ClickableNormal) return;

            var buttonCenter = DrawMode.Buttons[button].Center;
            var buttonWidth = AssetHelper.GetTexture(DrawMode.Buttons[button].ButtonTex).Width;

            // Centres the radio Margin + RadioSize/2 from the button's left edge. For a portrait
            // button centred at X 480 with width 940, that gives 480 - 470 + 20 + 25 = 55.
            var radioPosition = new Vector2(buttonCenter.X - buttonWidth / 2 + Margin + RadioSize / 2, buttonCenter.Y);
            DrawRadio(radioPosition, RadioSize, Color.Black);
            if ((button >= ButtonIndexes.FirstProvider && IsProviderSelected(button - ButtonIndexes.FirstProvider)) ||
                (button == ButtonIndexes.VideoAds && _selectedAdType == AdType.Video) ||
                (button == ButtonIndexes.InterstitialAds && _selectedAdType == AdType.Interstiatial) ||
                (button == ButtonIndexes.NativeAds && _selectedAdType == AdType.Native))
            {
                // A white square 5 pixels smaller, drawn over the black one, marks the selected
                // item while leaving a black rim.
                DrawRadio(radioPosition, RadioSize - 5, Color.White);
            }
        }

        private bool IsProviderSelected(int index)
        {
            if (index >= _providers.Count) return false;

            return DebugProviderSelector.SelectedProviders.Contains(_providers[index]);
        }

        private void DrawRadio(Vector2 position, int size, Color color)
        {
            // The 1x1 white texture is stretched to size and tinted with color.
            batch.Draw(_radioButtonTexture, new Rectangle((int) (position.X - size / 2), (int) (position.Y - size / 2), size, size), color);
        }

        /// <summary>
        /// Dispatches on the selected type, and every type other than interstitial or video goes to
        /// the native controller. When no zone matched, the zone id is -1; the interstitial and
        /// native controllers have no zone -1, so they report nothing available and show nothing.
        /// </summary>
        private void ShowAd()
        {
            if (_selectedAdType == AdType.Interstiatial)
            {
                AdManager.Instance.InterstitialAdController.ShowInterstitial(GetSelectedProviderZoneId(), OnAdFinished);
            }
            else if (_selectedAdType == AdType.Video)
            {
                AdManager.Instance.VideoAdController.PlayVideo(GetSelectedProviderZoneId(), OnAdFinished);
            }
            else
            {
                AdManager.Instance.NativeAdController.ShowNative(GetSelectedProviderZoneId(), OnAdFinished);
            }
        }

        private bool IsAdAvailable()
        {
            if (_selectedAdType == AdType.Interstiatial)
            {
                return AdManager.Instance.InterstitialAdController.IsInterstitialAvailable(GetSelectedProviderZoneId());
            }
            else if (_selectedAdType == AdType.Video)
            {
                return AdManager.Instance.VideoAdController.IsVideoAvailable(GetSelectedProviderZoneId());
            }
            else
            {
                return AdManager.Instance.NativeAdController.IsNativeAvailable(GetSelectedProviderZoneId());
            }
        }

        private void UpdateProvidersList()
        {
            _providers.Clear();

            foreach (var provider in DebugProviderSelector.Providers)
            {
                // A provider's category is inferred from its lower-cased runtime type name
                // containing "video", "interstitial" or "native".
                var typeName = provider.GetType().Name.ToLowerInvariant();

                if ((typeName.Contains("video") && _selectedAdType == AdType.Video) ||
                    (typeName.Contains("interstitial") && _selectedAdType == AdType.Interstiatial) ||
                    (typeName.Contains("native") && _selectedAdType == AdType.Native))
                {
                    // The caption is written before Add, so the slot index equals the provider's
                    // position in _providers. Captions left in slots past the new count stay but
                    // are hidden by GetButtonState.
                    DrawMode.Buttons[ButtonIndexes.FirstProvider + _providers.Count].Caption = provider.ToString();
                    _providers.Add(provider);
                }
            }
        }

        private GameButton[] CreateButtons(DrawMode drawMode)
        {
            var buttons = new List<GameButton>();

            buttons.Add(new GameButton(GetButtonPositionFromTop(drawMode, ButtonIndexes.VideoAds), GetButtonAssetKey(drawMode), "[VIDEO AD PROVIDERS]", _fontAssetKey));
            buttons.Add(new GameButton(GetButtonPositionFromTop(drawMode, ButtonIndexes.InterstitialAds), GetButtonAssetKey(drawMode), "[INTERSTITIAL AD PROVIDERS]", _fontAssetKey));
            buttons.Add(new GameButton(GetButtonPositionFromTop(drawMode, ButtonIndexes.NativeAds), GetButtonAssetKey(drawMode), "[NATIVE AD PROVIDERS]", _fontAssetKey));
            
            // Show and Close are placed from the bottom: Close at 70 px above the bottom edge and
            // Show at 190 px.
            buttons.Add(new GameButton(GetButtonPositionFromBottom(drawMode, 1), GetButtonAssetKey(drawMode), "[SHOW AD]", _fontAssetKey));
            buttons.Add(new GameButton(GetButtonPositionFromBottom(drawMode, 0), GetButtonAssetKey(drawMode), "[CLOSE]", _fontAssetKey));

            for (var provider = 0; provider < MaxProviderCount; provider++)
            {
                // Provider slot i is placed on top row 3 + i, just under the three type buttons;
                // for example, slot 0 sits at y = 70 + 3*120 = 430.
                buttons.Add(new GameButton(GetButtonPositionFromTop(drawMode, ButtonIndexes.ShowAd + provider), GetButtonAssetKey(drawMode), "",
                    _fontAssetKey, null, false, "sounds/button", 1f, 2));
            }
            
            return buttons.ToArray();
        }

        private string GetButtonAssetKey(DrawMode drawMode)
        {
            if (drawMode == _landscapeDrawMode)
            {
                return LandscapeButtonAssetKey;
            }
            else
            {
                return PortraitButtonAssetKey;
            }
        }
        private Vector2 GetButtonPositionFromTop(DrawMode drawMode, int index)
        {
            // Rows are 120 px apart starting 70 px from the top, which leaves 20 px between 100 px
            // high buttons.
            return new Vector2(drawMode.BaseWidth / 2, 70 + index * 120);
        }
        private Vector2 GetButtonPositionFromBottom(DrawMode drawMode, int index)
        {
            return new Vector2(drawMode.BaseWidth / 2, drawMode.BaseHeight - (70 +index * 120));
        }

        private void CreateTextures()
        {
            // Buttons are the layout width minus Margin, which gives 940 px in portrait and 1580
            // px in landscape.
            var portraitButtonTexture = CreateTexture(_portraitDrawMode.BaseWidth - Margin, ButtonHeight, Color.Gray);
            var landscapeButtonTexture = CreateTexture(_landscapeDrawMode.BaseWidth - Margin, ButtonHeight, Color.Gray);

            InjectAsset(PortraitButtonAssetKey, portraitButtonTexture);
            InjectAsset(LandscapeButtonAssetKey, landscapeButtonTexture);

            _radioButtonTexture = CreateTexture(1, 1, Color.White);
        }

        /// <summary>
        /// Builds a solid-color texture by filling every pixel with the same color.
        /// </summary>
        private Texture2D CreateTexture(int width, int height, Color color)
        {
            var texture = new Texture2D(GraphicsDevice, width, height);
            var colors = new Color[width * height];

            for (var i = 0; i < colors.Length; i++)
            {
                colors[i] = color;
            }

            texture.SetData(colors);

            return texture;
        }

        private void InjectAsset(string key, object asset)
        {
            // Reads the private static "data" dictionary of AssetHelper through reflection.
            // An asset already present under the key is replaced, so a key can be injected again.
            var AssetData = typeof(AssetHelper).GetField("data", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null) as Dictionary<string, object>;
            AssetData[key] = asset;
        }

        /// <summary>
        /// Finds a zone of the selected type whose current provider is in the debug selection, or
        /// returns -1 when there is none.
        /// </summary>
        private int GetSelectedProviderZoneId()
        {
            if (_selectedAdType == AdType.Interstiatial)
            {
                return GetInterstitialZoneId();
            }
            else if (_selectedAdType == AdType.Video)
            {
                return GetVideoZoneId();
            }
            else
            {
                return GetNativeZoneId();
            }
        }

        private int GetInterstitialZoneId()
        {
            // Returns the first matching zone in dictionary enumeration order.
            foreach (var interstitialZone in AdManager.Instance.InterstitialAdController.DebugInterstitialAdZones())
            {
                if (DebugProviderSelector.SelectedProviders.Contains(interstitialZone.Value.DebugAccesCurrentAdProvider()))
                {
                    return interstitialZone.Key;
                }
            }
            return -1;
        }

        private int GetVideoZoneId()
        {
            foreach (var videoZone in AdManager.Instance.VideoAdController.DebugVideoAdZones())
            {
                if (DebugProviderSelector.SelectedProviders.Contains(videoZone.Value.DebugAccesCurrentAdProvider()))
                {
                    return videoZone.Key;
                }
            }
            return -1;
        }

        private int GetNativeZoneId()
        {
            foreach (var nativeZone in AdManager.Instance.NativeAdController.DebugNativeAdZones())
            {
                if (DebugProviderSelector.SelectedProviders.Contains(nativeZone.Value.DebugAccesCurrentAdProvider()))
                {
                    return nativeZone.Key;
                }
            }
            return -1;
        }

        /// <summary>
        /// Passed as onFinish to every test show, so it records the show result.
        /// </summary>
        private void OnAdFinished(bool result)
        {
            _lastResult = result;
        }

        private Rectangle Bounds()
        {
            // Extends one pixel past the padded area on each side, so the drawn text reaches the
            // true screen corner.
            return new Rectangle()
            {
                X = (int)(-DrawMode.PaddingWidth) - 1,
                Y = (int)(-DrawMode.PaddingHeight) - 1,
                Width = (int)(DrawMode.BaseWidth + DrawMode.PaddingWidth * 2 + 2),
                Height = (int)(DrawMode.BaseHeight + DrawMode.PaddingHeight * 2 + 2)
            };
        }

    }
}
