using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Shared
{
	/// <summary>
	/// Drop-down type editor for a flags enum: a checked list with one item per named value. The edited
	/// value is the OR of the checked items.
	/// </summary>
	public class FlagsEnumUITypeEditor : UITypeEditor
	{
		private bool isUpdating;

		/// <summary>
		/// Returns <see cref="UITypeEditorEditStyle.DropDown"/>.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the checked list in the drop-down and returns the OR of the checked items.
		/// </summary>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			if ( provider == null || !( value is Enum ) )
				return value;

			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService( typeof( IWindowsFormsEditorService ) );
			if ( edSvc == null )
				return value;

			Type enumType = value.GetType();
			CheckedListBox list = new CheckedListBox();
			list.CheckOnClick = true;
			list.BorderStyle = BorderStyle.None;

			foreach ( string name in Enum.GetNames( enumType ) )
				list.Items.Add( Enum.Parse( enumType, name ) );

			this.Update( enumType, list, Convert.ToInt64( value ), true );
			list.ItemCheck += delegate( object sender, ItemCheckEventArgs e )
			{
				if ( this.isUpdating )
					return;

				long bits = Convert.ToInt64( list.Items[e.Index] );

				// A checked item adds its bits to the checked value; a zero item stands for no bits at all.
				if ( e.NewValue == CheckState.Checked )
					this.Update( enumType, list, bits == 0 ? 0 : GetCheckedBits( list ) | bits, true );
				else
					this.Update( enumType, list, bits, false );
			};

			edSvc.DropDownControl( list );

			return Enum.ToObject( enumType, GetCheckedBits( list ) );
		}

		/// <summary>
		/// Updates the check marks of the list.
		/// </summary>
		/// <param name="enumType">The type of the enum being edited.</param>
		/// <param name="list">The list with the check boxes.</param>
		/// <param name="bitsToCheck">With <paramref name="add"/> true, every item whose bits all lie in these
		/// bits is checked, and zero clears every check but those of the zero items; with <paramref name="add"/>
		/// false, every item sharing a bit with these is unchecked.</param>
		/// <param name="add">True to add the check marks and false to remove them.</param>
		protected virtual void UpdateCheckBoxes( Type enumType, CheckedListBox list, long bitsToCheck, bool add )
		{
			for ( int i = 0; i < list.Items.Count; i++ )
			{
				long itemBits = Convert.ToInt64( list.Items[i] );

				if ( !add )
				{
					if ( ( itemBits & bitsToCheck ) != 0 )
						list.SetItemChecked( i, false );
				}
				else if ( bitsToCheck == 0 || itemBits == 0 )
					list.SetItemChecked( i, itemBits == bitsToCheck );
				else if ( ( itemBits & bitsToCheck ) == itemBits )
					list.SetItemChecked( i, true );
			}
		}

		private void Update( Type enumType, CheckedListBox list, long bitsToCheck, bool add )
		{
			this.isUpdating = true;
			try
			{
				this.UpdateCheckBoxes( enumType, list, bitsToCheck, add );
			}
			finally
			{
				this.isUpdating = false;
			}
		}

		private static long GetCheckedBits( CheckedListBox list )
		{
			long bits = 0;
			foreach ( object item in list.CheckedItems )
				bits |= Convert.ToInt64( item );
			return bits;
		}
	}
}
