// Stand-in for TranslateMe's TMLanguagesLoader (library not served here); written from the calls of 003_Elviria.
//
// Translation file format (e.g. 003_Elviria/src/Resources/local.tm.json): one JSON object whose
// keys are text ids; each value is an object mapping a language id to the text in that language.
//
//   {
//     "ORD1": { "en": "Order", "ch": "订单" },
//     "LOG12": { "en": "Login Successful.", "ch": "登录成功。" }
//   }
//
// Languages appear in TM.Instance.AvailableLanguages in the order they are first met.
using System.IO;
using System.Text.Json;

namespace TranslateMe
{
    public class TMLanguagesLoader
    {
        public static TMLanguagesLoader Instance { get; } = new TMLanguagesLoader();

        private TMLanguagesLoader()
        {
        }

        /// <summary>
        /// Reads a translation file (format above) into TM. Throws FileNotFoundException when the
        /// file does not exist and JsonException/InvalidDataException when it is not in that form.
        /// </summary>
        public void AddFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Translation file not found.", fileName);

            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(fileName)))
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                    throw new InvalidDataException($"{fileName}: the root must be an object of text ids.");

                foreach (JsonProperty text in document.RootElement.EnumerateObject())
                {
                    if (text.Value.ValueKind != JsonValueKind.Object)
                        throw new InvalidDataException($"{fileName}: \"{text.Name}\" must map languages to texts.");

                    foreach (JsonProperty language in text.Value.EnumerateObject())
                        AddTranslation(text.Name, language.Name, language.Value.GetString(), fileName);
                }
            }
        }

        /// <summary>
        /// Adds or replaces the text of textId in languageId. fileName names where the text came
        /// from (AddFile passes its file, code passes ""); it is not read.
        /// </summary>
        public void AddTranslation(string textId, string languageId, string value, string fileName = "")
        {
            TM.Instance.Set(textId, languageId, value);
        }
    }
}
