using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Phonetic calculator: the Soundex key of a surname, as the name search compares it,
	/// and its Metaphone key, as the phonetic surname list shows it.
	/// </summary>
	public partial class PhoneticCalculatorScreen : UserControl
	{
		public PhoneticCalculatorScreen()
		{
			InitializeComponent();
		}

		private void OnSurnameChanged(object sender, TextChangedEventArgs e)
		{
			SoundexText.Text = Soundex.Encode(SurnameBox.Text);
			MetaphoneText.Text = Metaphone.GenerateMetaphone(SurnameBox.Text);
		}
	}
}
