using System.Windows.Forms;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// List shown in a type editor's drop-down, built from the items and the item to preselect.
	/// </summary>
	internal class DropDownListBox : ListBox
	{
		private bool wasItemClicked;

		internal DropDownListBox( object[] items, object selectedItem )
		{
			this.BorderStyle = BorderStyle.None;
			this.Items.AddRange( items );
			this.SelectedItem = selectedItem;
		}

		/// <summary>
		/// True once the user has clicked on an item of the list.
		/// </summary>
		internal bool WasItemClicked
		{
			get { return this.wasItemClicked; }
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Left && this.IndexFromPoint( e.Location ) >= 0 )
				this.wasItemClicked = true;

			base.OnMouseUp( e );
		}
	}
}
