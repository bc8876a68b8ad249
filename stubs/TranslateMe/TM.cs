// Stand-in for TranslateMe's TM (library not served here); written from the calls of 003_Elviria.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace TranslateMe
{
    /// <summary>
    /// Translations by text id and language. Tr looks a text up in the given language (or the
    /// current one) and falls back to the default text given by the caller when there is none.
    /// Setting CurrentLanguage raises PropertyChanged, which the Tr markup extension follows.
    /// TMLanguagesLoader fills the table.
    /// </summary>
    public class TM : INotifyPropertyChanged
    {
        public static TM Instance { get; } = new TM();

        private readonly object _lock = new object();
        private readonly Dictionary<string, Dictionary<string, string>> _texts = new Dictionary<string, Dictionary<string, string>>();
        private string _currentLanguage = "en";

        private TM()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                if (_currentLanguage == value) return;
                _currentLanguage = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentLanguage)));
            }
        }

        /// <summary>The languages that have at least one text, in the order they were first added.</summary>
        public ObservableCollection<string> AvailableLanguages { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The text of textId in languageId (CurrentLanguage when null); defaultText when that
        /// language has no text for the id.
        /// </summary>
        public static string Tr(string textId, string defaultText = null, string languageId = null)
        {
            return Instance.Translate(textId, defaultText, languageId ?? Instance.CurrentLanguage);
        }

        private string Translate(string textId, string defaultText, string languageId)
        {
            lock (_lock)
            {
                if (textId != null && languageId != null
                    && _texts.TryGetValue(textId, out Dictionary<string, string> byLanguage)
                    && byLanguage.TryGetValue(languageId, out string text))
                    return text;
            }
            return defaultText;
        }

        /// <summary>Stores (or replaces) one text; used by TMLanguagesLoader.</summary>
        internal void Set(string textId, string languageId, string text)
        {
            lock (_lock)
            {
                if (!_texts.TryGetValue(textId, out Dictionary<string, string> byLanguage))
                    _texts[textId] = byLanguage = new Dictionary<string, string>();
                byLanguage[languageId] = text;
            }
            if (!AvailableLanguages.Contains(languageId))
                AvailableLanguages.Add(languageId);
        }
    }
}
