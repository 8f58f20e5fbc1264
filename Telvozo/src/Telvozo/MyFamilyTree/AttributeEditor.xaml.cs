/*
 * A WPF control that edits one Fact of a Person, exposed through the two-way-bound Value and
 * Person dependency properties plus an IsReadOnly flag. Its template supplies a TextBox named
 * PART_Details, which OnApplyTemplate hooks. When a person with no occupation types into it, a
 * primary occupation fact is created from the text and change notifications are raised. Automation
 * clients see the control under a localized name.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
namespace Telvozo.MyFamilyTree
{
	[TemplatePart(Name = PART_Details, Type = typeof(TextBox))]
	public class AttributeEditor : Control
	{
		private const string PART_Details = "PART_Details";
		public static readonly DependencyProperty IsReadOnlyProperty;
		public static readonly DependencyProperty ValueProperty;
		public static readonly DependencyProperty PersonProperty;
		public bool IsReadOnly
		{
			get
			{
				return (bool)GetValue(IsReadOnlyProperty);
			}

			set
			{
				SetValue(IsReadOnlyProperty, value);
			}
		}
		public Fact Value
		{
			get
			{
				return (Fact)GetValue(ValueProperty);
			}
			set
			{
				SetValue(ValueProperty, value);
			}
		}
		public Person Person
		{
			get
			{
				return (Person)GetValue(PersonProperty);
			}
			set
			{
				SetValue(PersonProperty, value);
			}
		}
		static AttributeEditor()
		{
			// The property is registered under the name "IsReadOnly", matching its wrapper, so
			// bindings and styles can refer to it by that name.
			IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(AttributeEditor), new FrameworkPropertyMetadata(false));
			ValueProperty = DependencyProperty.Register("Value", typeof(Fact), typeof(AttributeEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
			PersonProperty = DependencyProperty.Register("Person", typeof(Person), typeof(AttributeEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
			// Makes WPF look up the theme style keyed by this type, which is where the template
			// holding PART_Details comes from.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(AttributeEditor), new FrameworkPropertyMetadata(typeof(AttributeEditor)));
		}
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// If the template has no TextBox with this name, no handler is attached and typing
			// creates no occupation fact.
			TextBox textBox = GetTemplateChild(PART_Details) as TextBox;
			if (textBox != null)
			{
				textBox.TextChanged += TextChanged;
			}
		}

		private void TextChanged(object sender, TextChangedEventArgs e)
		{
			// Runs only while Person is set and reports no occupation.
			if ((Person != null) && (!Person.HasOccupation))
			{
				TextBox textBox = sender as TextBox;
				// The focus check limits this to user typing: text set by a binding or by code
				// while the box lacks focus creates no fact.
				if ((textBox != null) && (textBox.IsKeyboardFocusWithin))
				{
					// The caret is saved before the notifications and restored after them, so the
					// cursor stays where the user was typing even if they reset the text box.
					int caretIndex = textBox.CaretIndex;
					// The new fact takes the box's entire current text, is tagged with the
					// person's occupation tag and is marked primary.
					Person.Facts.Add(new Fact { Tag = Person.OccupationTag, IsPrimary = true, Details = textBox.Text });
					Person.OnPropertyChanged("ValueChanged");
					// Announcing Occupation makes the new fact the editor's Value, so the rest of the typing goes into it.
					Person.OnPropertyChanged("Occupation");
					Person.OnPropertyChanged("HasOccupation");
					textBox.CaretIndex = caretIndex;
				}
			}
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new CustomNameAutomationPeer(this, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Control_AttributeEditor);
		}
	}
}
