using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Shared
{
	#region AboutDialogEditor

	/// <summary>
	/// A modal type editor that shows the edited component's name, the product it is licensed
	/// with and that product's version (of the assembly of its licence attribute); the value is
	/// returned unchanged.
	/// </summary>
	public class AboutDialogEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			Type type = context.Instance.GetType( );
			UltraLicenseBaseAttribute license = (UltraLicenseBaseAttribute)Attribute.GetCustomAttribute( type, typeof( UltraLicenseBaseAttribute ) );
			string name = null != license ? license.ComponentName : type.Name;
			AssemblyName assembly = ( null != license ? license.GetType( ) : type ).Assembly.GetName( );
			string product = null != license ? license.GetLicensedWithProducts( )[0].ProductName : assembly.Name;

			using ( Form form = new Form( ) )
			{
				form.Text = "About " + name;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
				form.ClientSize = new Size( 300, 110 );

				Label label = new Label( );
				label.Text = name + Environment.NewLine + product + Environment.NewLine + "Version " + assembly.Version;
				label.SetBounds( 12, 12, 276, 56 );

				Button ok = new Button( );
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds( 213, 75, 75, 23 );

				form.Controls.Add( label );
				form.Controls.Add( ok );
				form.AcceptButton = form.CancelButton = ok;

				IWindowsFormsEditorService service = null != provider ? (IWindowsFormsEditorService)provider.GetService( typeof( IWindowsFormsEditorService ) ) : null;
				if ( null != service )
					service.ShowDialog( form );
				else
					form.ShowDialog( );
			}

			return value;
		}
	}

	#endregion // AboutDialogEditor
}
