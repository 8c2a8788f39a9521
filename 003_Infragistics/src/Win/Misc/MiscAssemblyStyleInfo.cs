/*
 * Supplies the app-styling system with the role and component definitions for this assembly.
 * GetRoles merges the role definitions StyleUtils reports for all component types with the desktop
 * alert's and navigation bar's own roles. GetComponents builds one component definition per
 * single-flag StyleUtils.ComponentType through CreateComponentRoleDef, then appends the alert's
 * and navigation bar's definitions. Both methods gather items in an ArrayList and convert it to a
 * typed array at the end.
 */
using System;
using System.Reflection;
using System.Collections;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Class which returns Assembly style info for the Infragistics.Misc.wim.dll
	/// </summary>
	public class MiscAssemblyStyleInfo : AssemblyStyleInfo
	{
        #region GetRoles

        /// <summary>
        /// The returned array keeps the order of the AddRange calls: StyleUtils roles, then alert
        /// roles, then navigation bar roles.
        /// </summary>
        public override UIRoleDefinition[] GetRoles()
        {
            System.Collections.ArrayList arr = new System.Collections.ArrayList();

			UIRoleDefinition[] uiRoleDefs =	StyleUtils.GetRoleDefinitions(StyleUtils.ComponentType.All);

			arr.AddRange(uiRoleDefs);

			UIRoleDefinition[] ndAlertRoleDefs = Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole.Roles.UIRoleDefinitions;

			arr.AddRange(ndAlertRoleDefs);

			UIRoleDefinition[] navBarRoles = Infragistics.Win.Misc.UltraWinNavigationBar.UltraNavigationBarRole.Roles.UIRoleDefinitions;
			arr.AddRange(navBarRoles);

			return (UIRoleDefinition[])arr.ToArray(typeof(UIRoleDefinition));

        }

        #endregion //GetRoles

        #region CreateComponentRoleDef

        /// <summary>
        /// Builds a definition named and typed from the component type, then copies each per-type
        /// setting StyleUtils reports onto it.
        /// </summary>
        private ComponentRoleDefinition CreateComponentRoleDef(StyleUtils.ComponentType componentType)
        {
            ComponentRoleDefinition cdef = new ComponentRoleDefinition(StyleUtils.GetComponentName(componentType),
				StyleUtils.GetComponentType(componentType));

			Type editorType = StyleUtils.GetComponentEditorType( componentType );
			// EditorType is assigned only when StyleUtils returns a type, so otherwise the
			// definition keeps its own default.
			if ( null != editorType )
				cdef.EditorType = editorType;

			cdef.RelatedRoles = StyleUtils.GetRoleNames( componentType );
			cdef.CustomProperties = StyleUtils.GetCustomProperties( componentType );
			cdef.UsesScrollbars = StyleUtils.UseScrollbars( componentType );
			cdef.UsesToolTips = StyleUtils.UseToolTips(componentType);
			cdef.SupportedProperties = StyleUtils.GetSupportedProperties(componentType);

            return cdef;
        }

        #endregion //CreateComponentRoleDef

        #region GetComponents

        public override ComponentRoleDefinition[] GetComponents()
        {
            ArrayList arrListRoleDefs = new ArrayList();
			
			// Call helper to create all the component defs dynamically
            //
            for (int i = 1; i <= 256; i = i << 1 )
            {
                // The loop shift gives i the values 1, 2, 4 … 256, nine single-bit flags, so each
                // call receives exactly one component type and never a combined value.
                arrListRoleDefs.Add( this.CreateComponentRoleDef( (StyleUtils.ComponentType)i ) );
            }
			
			
			// The alert and navigation bar definitions come from their own role classes and follow
			// the nine generated ones.
			ComponentRoleDefinition ndAlertCompRoleDef = Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole.GetComponentRoleDefinition();
			arrListRoleDefs.Add(ndAlertCompRoleDef);

            ComponentRoleDefinition navBar2005CompRoleDef = Infragistics.Win.Misc.UltraWinNavigationBar.UltraNavigationBarRole.GetComponentRoleDefinition();
            arrListRoleDefs.Add(navBar2005CompRoleDef);

			return (ComponentRoleDefinition[])arrListRoleDefs.ToArray(typeof(ComponentRoleDefinition));   
        }

        #endregion //GetComponents
	}
}
