/*
 * Holds UI language and resource-path settings: which languages are supported, whether the app is
 * multilingual, the default language and its cached string form, fixed Resources folder paths, and
 * the click sound name. The supportedLang getter repairs the dictionary when it reads it. The
 * isMultiLang and defaultLang setters keep the default language consistent with English support.
 * Capitalized obsolete properties forward to their lowercase counterparts.
 */
using System;
using System.Collections.Generic;
using FullInspector;
using UnityEngine;
using Debug = UnityEngine.Debug;

public partial class AppSettings
{
    public partial class UISettings
    {
        /// <summary>
        /// One enable flag per language; the supportedLang getter fills in any missing languages.
        /// </summary>
        [InspectorHidePrimary]
        [UnityEngine.SerializeField]
        private Dictionary<CyreDorUILang, bool> _supportedLang;

        [InspectorHidePrimary]
        [UnityEngine.SerializeField]
        private bool _isMultiLang = true;

        [InspectorHidePrimary]
        [UnityEngine.SerializeField]
        private CyreDorUILang _defaultLang = CyreDorUILang.en;

        /// <summary>
        /// Cache for defaultLangStr; the setters clear it so the next read rebuilds it.
        /// </summary>
        private string _defaultLangStr = String.Empty;

        [ShowInInspector]
        [InspectorShowIf("_isMultiLang")]
        public Dictionary<CyreDorUILang, bool> supportedLang
        {
            get
            {
                // The repair runs when the dictionary is null or holds fewer than langCount (19)
                // entries; with 17 saved entries, the missing languages are added as false.
                if ((_supportedLang == null) || (_supportedLang.Count < langCount))
                {
                    if (_supportedLang == null)
                    {
                        _supportedLang = new Dictionary<CyreDorUILang, bool>();
                    }
                    var langs = Enum.GetValues(typeof(CyreDorUILang));

                    foreach (CyreDorUILang ul in langs)
                    {
                        if (!_supportedLang.ContainsKey(ul))
                        {
                            _supportedLang.Add(ul, false);
                        }
                    }
                    // English is forced to true whenever the repair runs, even if it was saved as
                    // false; a dictionary that is already full is returned untouched.
                    _supportedLang[CyreDorUILang.en] = true; // english по умолчанию
                }

                return _supportedLang;
            }

            private set
            {
                // Only a non-null dictionary with exactly langCount entries is accepted; anything
                // else is ignored without a message.
                if ((value != null) && (value.Count == langCount))
                {
                    _supportedLang = value;
                }
            }
        }

        [InspectorComment(CommentType.None, "!R")]
        [ShowInInspector]
        public bool isMultiLang
        {
            get { return _isMultiLang; }
            private set
            {
                _isMultiLang = value;

                // Turning multilingual mode on resets the default to English; turning it off keeps
                // the current default.
                if (_isMultiLang)
                {
                    // Для многоязычного приложения: первичный язык всегда 'en'
                    _defaultLang = CyreDorUILang.en;
                    _defaultLangStr = string.Empty;
                }
            }
        }

        [InspectorComment(CommentType.None, "!R")]
        [ShowInInspector]
        public CyreDorUILang defaultLang
        {
            get { return _defaultLang; }

            private set
            {
                // The cache is cleared before validation, so it is rebuilt even when the value is
                // rejected.
                _defaultLangStr = string.Empty;

                if (_isMultiLang)
                {
                    // Reading supportedLang here may run its repair, which can switch English on.
                    if (supportedLang[CyreDorUILang.en])
                    {
                        // In multilingual mode with English supported, only English is accepted;
                        // any other value logs an error and leaves the default unchanged.
                        if (value == CyreDorUILang.en)
                        {
                            _defaultLang = value;
                        }
                        else
                        {
                            Debug.LogError(MgUnityExtension.AddTime("AppSettings:DefaultLang: '") + value + "' no suppoerted value!");
                        }
                    }
                    else
                    {
                        // этот случай возможен для игр, но не приложений !
                        if ((value != CyreDorUILang.en) && supportedLang[value])
                        {
                            _defaultLang = value;
                        }
                        else
                        {
                            Debug.LogError(MgUnityExtension.AddTime("AppSettings:DefaultLang: '") + value + "' is not suppoerted lang!");
                        }
                    }
                }
                else
                {
                    // Это если приложение однолпзычное ( сомнительно )
                    if (value != CyreDorUILang.en)
                    {
                        _defaultLang = value;
                    }
                }
            }
        }

        // Кэшированное значение строковой версии defaultLang
        public string defaultLangStr
        {
            get
            {
                if (String.IsNullOrEmpty(_defaultLangStr))
                {
                    // Rebuilt from defaultLang whenever the cache is null or empty.
                    _defaultLangStr = defaultLang.ConvertToString();
                }

                return _defaultLangStr;
            }
        }

        // Сайт - домашняя страница
        [InspectorComment(CommentType.None, "Сайт: домашняя страница")]
        [ShowInInspector]
        [InspectorMargin(12)]
        public string uriHome
        {
            // A fixed value returned on every read; nothing is stored.
            get { return "http://home.example"; }
        }

        /// <summary>
        /// Obsolete alias that forwards to uriHome; UriTexts, UriTextures and UriSounds forward to
        /// their lowercase properties in the same way.
        /// </summary>
        [System.Obsolete("AppSettings.UI.Nested.cs - use property uriHome")]
        public string UrlHome
        {
            get { return uriHome; }
        }

        // Relative URI prefixes for several assets
        [InspectorComment(CommentType.None, "Путь к текстовым assets в Resources")]
        [ShowInInspector]
        public string uriTexts
        {
            get { return "UI/Texts/"; }
        }

        [System.Obsolete("AppSettings.UI.Nested.cs - use property uriTexts")]
        public string UriTexts
        {
            get { return uriTexts; }
        }

        [InspectorComment(CommentType.None, "Путь к текстурам в Resources")]
        [ShowInInspector]
        public string uriTextures
        {
            get { return "UI/Textures/"; }
        }

        [System.Obsolete("AppSettings.UI.Nested.cs - use property uriTextures")]
        public string UriTextures
        {
            get { return uriTextures; }
        }

        // Путь к файлам звуковых эффектов в Resources
        [InspectorComment(CommentType.None, "Путь к звуковым эффектам в Resources")]
        [ShowInInspector]
        public string uriSounds
        {
            get { return "UI/Sounds/"; }
        }

        [System.Obsolete("AppSettings.UI.Nested.cs - use property uriSounds")]
        public string UriSounds
        {
            get { return uriSounds; }
        }

        // Имя клипа для эффекта клика
        [NonSerialized]
        private string _clickName = "SingleClick"; // default

        [InspectorComment(CommentType.None, "Имя аудиофайла клика")]
        [ShowInInspector]
        public string clickName
        {
            get { return _clickName; }

            private set
            {
                // A null or empty name falls back to "SingleClick", so the name is never empty.
                if (!String.IsNullOrEmpty(value))
                {
                    _clickName = value;
                }
                else
                {
                    _clickName = "SingleClick";
                }
            }
        }

        // Путь к аудиофайлу клика
        [ShowInInspector]
        public string uriClick
        {
            // Plain concatenation: "UI/Sounds/" + "SingleClick" gives "UI/Sounds/SingleClick",
            // with no extension added.
            get { return uriSounds + clickName; }
        }
    }
}
