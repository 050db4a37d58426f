using System.Drawing;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public class TextSpan

	{
	 /// <summary>
	 /// Immutable text fragment with its normal and selected colors and a bold flag.
	 /// </summary>
	 public TextSpan(string text, Color color, Color colorSelected, bool isBold = false)
	  {
			this.Text = text;
			this.Color = color;
            this.ColorSelected = colorSelected;
            this.TextBold = isBold;
		}

		/// <summary>
		/// Отображение жирным шрифтом.
		/// </summary>
		public bool TextBold { get; }

		/// <summary>
		/// Строка.
		/// </summary>
		public string Text { get; }

		/// <summary>
		/// Текст в цвете.
		/// </summary>
		public Color Color { get; }


		/// <summary>
		/// Цвет выделения в Box.
		/// </summary>
		public Color ColorSelected { get; }
	}
}
