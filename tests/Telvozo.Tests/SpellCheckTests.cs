using System.Collections.Generic;
using FamilyTree.Persistence;
using Localization3;
using Telvozo.MyFamilyTree;
using TextExtraction;
using Xunit;

namespace Telvozo.Tests
{
	// The spell check's corrections, as the spell check screen makes them: the tree's texts are
	// collected, a misspelt word is changed in each text that holds it (Change all), and each text
	// is written back into its record. Finding the word needs WPF's spell checker, which is not
	// here; the word is given.
	public class SpellCheckTests
	{
		[Fact]
		public void ChangedWordIsWrittenBackIntoEachRecordThatHoldsIt()
		{
			FamilyTreeContext.Instance.Family.Reset();
			Person person = Person.NewPersonWithEmptyName();
			person.PrimaryName.Surname = "Novak";
			Fact occupation = new Fact { Details = "Worked as a farmr" };
			person.Facts.Add(occupation);
			Note note = new Note { Format = StringTable.cwao(14472), Text = "The farmr of Brno" };
			person.Notes.Notes.Add(note);
			FamilyTreeContext.Instance.People.Add(person);

			var items = new List<TextCollector.TextItem>();
			TextCollector.CollectDatabaseItems(ref items);
			for (int i = 0; i < items.Count; i++)
			{
				int start = items[i].Text.IndexOf("farmr");
				if (start >= 0)
				{
					items[i].Text = items[i].Text.Remove(start, 5).Insert(start, "farmer");
					TextCollector.ApplyTextItem(ref items, i);
				}
			}

			Assert.Equal("Worked as a farmer", occupation.Details);
			Assert.Equal("The farmer of Brno", note.Text);
			Assert.Equal("Novak", person.PrimaryName.Surname);
			FamilyTreeContext.Instance.Family.Reset();
		}

		// A corrected religious affiliation of a fact is written back like the fact's details.
		[Fact]
		public void ChangedReligiousAffiliationIsWrittenBackIntoTheFact()
		{
			FamilyTreeContext.Instance.Family.Reset();
			Person person = Person.NewPersonWithEmptyName();
			Fact baptism = new Fact { ReligiousAffiliation = "Cathlic" };
			person.Facts.Add(baptism);
			FamilyTreeContext.Instance.People.Add(person);

			var items = new List<TextCollector.TextItem>();
			TextCollector.CollectDatabaseItems(ref items);
			int index = items.FindIndex(item => item.Text == "Cathlic");
			items[index].Text = "Catholic";
			TextCollector.ApplyTextItem(ref items, index);

			Assert.Equal("Catholic", baptism.ReligiousAffiliation);
			FamilyTreeContext.Instance.Family.Reset();
		}
	}
}
