// Stand-in for TranslateMe's XAML markup extension (library not served here); for the views of 003_Elviria.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace TranslateMe
{
    /// <summary>
    /// {tm:Tr ORD1, DefaultText='Order'} with xmlns:tm="clr-namespace:TranslateMe;assembly=TranslateMe":
    /// a one-way binding to TM.Tr(TextId, DefaultText, LanguageId) that is read again whenever
    /// TM.Instance.CurrentLanguage changes.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class TrExtension : MarkupExtension
    {
        public TrExtension()
        {
        }

        public TrExtension(string textId)
        {
            TextId = textId;
        }

        [ConstructorArgument("textId")]
        public string TextId { get; set; }

        public string DefaultText { get; set; }

        public string LanguageId { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = new Binding(nameof(TrText.Value))
            {
                Source = new TrText(TextId, DefaultText, LanguageId),
                Mode = BindingMode.OneWay,
            };
            return binding.ProvideValue(serviceProvider);
        }

        /// <summary>The binding source: one text that re-announces its Value on a language change.</summary>
        private sealed class TrText : INotifyPropertyChanged
        {
            private readonly string _textId;
            private readonly string _defaultText;
            private readonly string _languageId;

            public TrText(string textId, string defaultText, string languageId)
            {
                _textId = textId;
                _defaultText = defaultText;
                _languageId = languageId;
                PropertyChangedEventManager.AddHandler(TM.Instance, OnLanguageChanged, nameof(TM.CurrentLanguage));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public string Value => TM.Tr(_textId, _defaultText, _languageId);

            private void OnLanguageChanged(object sender, PropertyChangedEventArgs e)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
    }
}
