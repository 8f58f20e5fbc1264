/*
 * Gives a nested record plain get and set access to three integer fields and one string, each
 * accessor copying one field directly with no checks.
 */
namespace FamilyTreeImport4
{
	internal partial class Accessors2
	{
		private partial class ExtraRecord
		{
			public ExtraRecord()
			{
			}

			public void SetStart(int value)
			{
				span = value;
			}

			/// <summary>
			/// Returns length, the field that SetEnd writes.
			/// </summary>
			public int GetEnd()
			{
				return length;
			}

			public void SetEnd(int value)
			{
				length = value;
			}

			/// <summary>
			/// Returns stride, the field that SetLength writes.
			/// </summary>
			public int GetLength()
			{
				return stride;
			}

			public void SetLength(int value)
			{
				stride = value;
			}

			public string Text
			{
				get
				{
					return label;
				}
				set
				{
					label = value;
				}
			}
		}
	}
}
