using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Type editor that can be used on a flags enum with 'Default' value.
	/// </summary>
	public class DefaultableFlagsEnumerationUITypeEditor : Infragistics.Shared.FlagsEnumUITypeEditor
	{
		#region UpdateCheckBoxes
		
		/// <summary>
		/// Updates the check of the checkboxes
		/// </summary>
		/// <param name="enumType">The type of the enum that we're editing.</param>
		/// <param name="list">The listbox control with the check boxes.</param>
		/// <param name="bitsToCheck">The bits that are to checked/unchecked referenced by the value. If 'add' is set to true, bits for every item in the list that is referenced by this value will be set. Otherwise those bits will be turned off.</param>
		/// <param name="add">True to add the check marks and false to remove the check marks.</param>
		protected override void UpdateCheckBoxes( Type enumType, CheckedListBox list, long bitsToCheck, bool add )
		{
			// A set Default value stands for all of its own bits. When every Default bit is being
			// checked, the other boxes are first cleared. Otherwise Default's bits are first
			// unchecked, because Default itself cannot be checked.
			if ( add )
			{
				// If we're adding and there's an item called 'Default' and bits to check
				// equal to the bits of the 'Default' item then that means our value is
				// going to be 'Default', so make sure all the other check boxes are
				// checked.
				// 
				try
				{
					// Parse the bits of the 'Default' item in the enum.
					//
					object defaultValue = Enum.Parse( enumType, "Default", true );
					// The parse is case-insensitive. If the enum has no Default member, Enum.Parse
					// throws, the empty catch swallows it, and the base behavior runs unchanged.
					if ( null != defaultValue )
					{
						// Check if the bits to check equal the enum value of the 'Default' item.
						//
						long defaultValueLong = System.Convert.ToInt64( defaultValue );
						// If Default is zero, it carries no bits to compare against, so no special
						// handling is done.
						if ( 0 != defaultValueLong )
						{
							// Check if the bits to be checked equal the default value.
							//
							if ( defaultValueLong == ( defaultValueLong & bitsToCheck ) )
							{
								// If so, then uncheck every checkbox and check just the 
								// 'Default' item
								// 
								base.UpdateCheckBoxes( enumType, list, 0, true );
							}
							else if ( 0 != bitsToCheck )
							{
								// Otherwise remove any bits of the default value because
								// we can never set the check mark next to the default item.
								//
								base.UpdateCheckBoxes( enumType, list, defaultValueLong, false );
							}
						}
					}
				}
				catch
				{
				}
			}

			// Let the base implementation do the rest.
			base.UpdateCheckBoxes( enumType, list, bitsToCheck, add );
		}

		#endregion // UpdateCheckBoxes
		
	}


}
