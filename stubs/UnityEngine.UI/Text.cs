// Stand-in for UnityEngine.UI.Text (Unity can't be had here): a graphic that shows a string,
// keeping the string, its font and font size; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string textValue = string.Empty;
        private Font fontValue;
        private int fontSizeValue = 14;

        /// <summary>Never null: setting null gives the empty string, as in Unity.</summary>
        public string text
        {
            get { return this.textValue; }
            set
            {
                string newText = value ?? string.Empty;
                if (this.textValue != newText)
                {
                    this.textValue = newText;
                    this.SetVerticesDirty();
                }
            }
        }

        public Font font
        {
            get { return this.fontValue; }
            set
            {
                if (this.fontValue != value)
                {
                    this.fontValue = value;
                    this.SetVerticesDirty();
                }
            }
        }

        public int fontSize
        {
            get { return this.fontSizeValue; }
            set
            {
                if (this.fontSizeValue != value)
                {
                    this.fontSizeValue = value;
                    this.SetVerticesDirty();
                }
            }
        }
    }
}
