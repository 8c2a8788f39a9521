using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Editor used to select a datatype.
	/// </summary>
    public class DataTypeUITypeEditor : UITypeEditor
    {
        // A reference to the editing service for this type editor.
        private IWindowsFormsEditorService edSvc = null;


		/// <summary>
		/// Gets the edit style.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a context for the process of editing the instance of the <see cref="Color"/> type being edited, in a visual designer.</param>
		/// <returns>Returns <see cref="UITypeEditorEditStyle.DropDown"/>.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        
        // Displays the UI for value selection.
		/// <summary>
		/// Edits the specified <see cref="ITypeDescriptorContext"/>, using the user interface service, if possible.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a context for the process of editing the instance of the <see cref="Color"/> type being edited, in a visual designer.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">An <see cref="object"/> representing the value of the object to edit, selected in a property grid.</param>
		/// <returns>An <see cref="object"/> representing the new value of the edited item.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
			if ( context != null && context.Instance != null && provider != null )
			{
				// The service is stored in a field so that OnListClick can close the drop-down,
				// which means one editor instance serves one drop-down at a time.
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

					if ( edSvc != null )
					{
						// copy the types into an object array for the list
						//
						object[] lst = new object[this.Types.Length];
						this.Types.CopyTo( lst, 0 );

						// The current type is preselected; when value is null, typeof(string) is.
						object temp = value != null ? value : typeof( string );
						DropDownListBox listBox = new DropDownListBox( lst, temp );

						listBox.Click += new EventHandler(this.OnListClick);
						// The list is shrunk to its preferred height when that is smaller, so
						// short lists leave no empty space below them.
						if ( listBox.PreferredHeight < listBox.Height )
							listBox.Height = listBox.PreferredHeight;

						edSvc.DropDownControl( listBox );

						// The value is replaced only when an item was actually clicked. Closing
						// the drop-down any other way returns the original value.
						if ( listBox.SelectedItem != null && listBox.WasItemClicked)
						{
							value = listBox.SelectedItem as Type;
						}

						listBox.Dispose( );
					}
            }

            return value;
        }

        private void OnListClick( object sender, System.EventArgs e )
        {
			if( this.edSvc != null )
			{
				this.edSvc.CloseDropDown( );
			}
		}

		/// <summary>
		/// Returns an array of valid datatypes.
		/// </summary>
		protected virtual Type[] Types
		{
			get
			{
				return new Type[]{  typeof( string ),
									   typeof( bool ),
									   typeof( int ),
									   typeof( double ),
									   typeof( float ),
									   typeof( DateTime ),
									   typeof( uint ),
									   typeof( long ),
									   typeof( short ),
									   typeof( ulong ),
									   typeof( ushort ),
									   typeof( decimal ),
									   typeof( byte ),
									   typeof( sbyte ),
									   typeof( Guid ),
									   typeof( Color ), 
									   typeof( object ), 
									   typeof( Bitmap ) };
			}
		}
	}
}
