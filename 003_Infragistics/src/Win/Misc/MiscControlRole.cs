/*
 * Links one UltraControlBase to a StyleUtils component type, whose component name becomes the role
 * name passed to the base role. It supplies the sorted role name list StyleUtils provides, fetched
 * once and cached. When the style changes, it forwards the notification to the control according
 * to its concrete type.
 */
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;


namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Control Role for <see cref="T:Infragistics.Win.Misc.UltraControlBase"/>
	/// </summary>
	public class MiscControlRole : UltraControlRole
	{
		private StyleUtils.ComponentType componentType = StyleUtils.ComponentType.None;
		private string[] cachedRoleNames;
		#region Constructor
		internal MiscControlRole( Infragistics.Win.Misc.UltraControlBase ultraCtrl,
			StyleUtils.ComponentType componentType ) : 
			base( ultraCtrl, StyleUtils.GetComponentName( componentType ))
		{
			this.componentType = componentType;
			this.PropertiesCacheCount = 19;
		}
		#endregion //Constructor


        #region ComponentType

        internal StyleUtils.ComponentType ComponentType
        {
            get
            {
                return this.componentType;
            }
        }

        #endregion //ComponentType

		#region GetRoleNames

		protected override string[] GetRoleNames()
		{
			// The list is fetched on first request and the same array is returned on every later
			// call for this role.
			if (this.cachedRoleNames == null)
			{
				cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();
			}

			return this.cachedRoleNames;
		}
		#endregion //GetRoleNames

		#region OnStyleChanged

		/// <summary>
		/// The base handling runs first, then the type checks run in order and only the first match
		/// is notified; a control matching none of these types gets no further call.
		/// </summary>
		protected override void OnStyleChanged()
		{
			base.OnStyleChanged();

			UltraControlBase relatedControl = this.Component as UltraControlBase;

			// A component that is not an UltraControlBase, including null, has nothing to forward
			// to.
			if (relatedControl == null)
				return;

			UltraGroupBox gb = relatedControl as UltraGroupBox;

			if (gb != null)
			{
				gb.OnAppStyleChanged();
			}
			else
			{
				ControlBase ucb = relatedControl as ControlBase;

				if (ucb != null)
				{
					ucb.OnAppStyleChanged();
				}
				else
				{
					Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ufll = relatedControl as Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel;

					if (ufll != null)
					{
						ufll.OnAppStyleChanged();
					}
					else
					{
						Infragistics.Win.Printing.UltraPrintPreviewControlBase upc = relatedControl as Infragistics.Win.Printing.UltraPrintPreviewControlBase;

						if (upc != null)
						{
							upc.OnAppStyleChanged();
						}
					}
				}
			}
		}

		#endregion //OnStyleChanged
	}
}
