namespace ElteTro.Frontend.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCode]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElteTro.Frontend.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		internal static global::System.Drawing.Bitmap _intro_all_tabs
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_all_tabs", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_app_button
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_app_button", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_gui
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_gui", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_launch_opt
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_launch_opt", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_notify
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_notify", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_notify2
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_notify2", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_purge_logoff
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_purge_logoff", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_restore
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_restore", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_tracked_1
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_tracked_1", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _intro_tracked_2
		{
			get
			{
				object obj = ResourceManager.GetObject("_intro_tracked_2", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap _introl_virtOptions
		{
			get
			{
				object obj = ResourceManager.GetObject("_introl_virtOptions", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap add_32
		{
			get
			{
				object obj = ResourceManager.GetObject("add_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static string AddApplicationDialogTitle
		{
			get
			{
				return ResourceManager.GetString("AddApplicationDialogTitle", resourceCulture);
			}
		}
		internal static string AddFolderDialogTitle
		{
			get
			{
				return ResourceManager.GetString("AddFolderDialogTitle", resourceCulture);
			}
		}
		internal static global::System.Drawing.Bitmap app_32
		{
			get
			{
				object obj = ResourceManager.GetObject("app_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static string ApplicationCopyright
		{
			get
			{
				return ResourceManager.GetString("ApplicationCopyright", resourceCulture);
			}
		}
		internal static string ApplicationTitle
		{
			get
			{
				return ResourceManager.GetString("ApplicationTitle", resourceCulture);
			}
		}
		internal static string ApplicationTitleFull
		{
			get
			{
				return ResourceManager.GetString("ApplicationTitleFull", resourceCulture);
			}
		}
		internal static string ConnectedText
		{
			get
			{
				return ResourceManager.GetString("ConnectedText", resourceCulture);
			}
		}
		internal static string DisconnectedText
		{
			get
			{
				return ResourceManager.GetString("DisconnectedText", resourceCulture);
			}
		}
		internal static global::System.Drawing.Bitmap disk
		{
			get
			{
				object obj = ResourceManager.GetObject("disk", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap enabled_16
		{
			get
			{
				object obj = ResourceManager.GetObject("enabled_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap enabled_32
		{
			get
			{
				object obj = ResourceManager.GetObject("enabled_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap excl_edit_32
		{
			get
			{
				object obj = ResourceManager.GetObject("excl_edit_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap exit_16
		{
			get
			{
				object obj = ResourceManager.GetObject("exit_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap exit_32
		{
			get
			{
				object obj = ResourceManager.GetObject("exit_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap export_16
		{
			get
			{
				object obj = ResourceManager.GetObject("export_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap export_32
		{
			get
			{
				object obj = ResourceManager.GetObject("export_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap feedback_16
		{
			get
			{
				object obj = ResourceManager.GetObject("feedback_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static string FolderViolationDetail
		{
			get
			{
				return ResourceManager.GetString("FolderViolationDetail", resourceCulture);
			}
		}
		internal static string FolderViolationDetailWillRemove
		{
			get
			{
				return ResourceManager.GetString("FolderViolationDetailWillRemove", resourceCulture);
			}
		}
		internal static string FolderViolationTitle
		{
			get
			{
				return ResourceManager.GetString("FolderViolationTitle", resourceCulture);
			}
		}
		internal static global::System.Drawing.Bitmap full_control_16
		{
			get
			{
				object obj = ResourceManager.GetObject("full_control_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap full_control_32
		{
			get
			{
				object obj = ResourceManager.GetObject("full_control_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap help_16
		{
			get
			{
				object obj = ResourceManager.GetObject("help_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap help_32
		{
			get
			{
				object obj = ResourceManager.GetObject("help_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap import_16
		{
			get
			{
				object obj = ResourceManager.GetObject("import_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap import_32
		{
			get
			{
				object obj = ResourceManager.GetObject("import_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap intro_safe_enable
		{
			get
			{
				object obj = ResourceManager.GetObject("intro_safe_enable", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap launch_16
		{
			get
			{
				object obj = ResourceManager.GetObject("launch_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap launch_32
		{
			get
			{
				object obj = ResourceManager.GetObject("launch_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap launch_outside_16
		{
			get
			{
				object obj = ResourceManager.GetObject("launch_outside_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap logo_16
		{
			get
			{
				object obj = ResourceManager.GetObject("logo_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap logo_32
		{
			get
			{
				object obj = ResourceManager.GetObject("logo_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap logo_48
		{
			get
			{
				object obj = ResourceManager.GetObject("logo_48", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap no_access_16
		{
			get
			{
				object obj = ResourceManager.GetObject("no_access_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap no_access_32
		{
			get
			{
				object obj = ResourceManager.GetObject("no_access_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static string NotifyBalloonText
		{
			get
			{
				return ResourceManager.GetString("NotifyBalloonText", resourceCulture);
			}
		}
		internal static string NoUpdateFormTitle
		{
			get
			{
				return ResourceManager.GetString("NoUpdateFormTitle", resourceCulture);
			}
		}
		internal static global::System.Drawing.Bitmap purge_16
		{
			get
			{
				object obj = ResourceManager.GetObject("purge_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap purge_32
		{
			get
			{
				object obj = ResourceManager.GetObject("purge_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap purge_48
		{
			get
			{
				object obj = ResourceManager.GetObject("purge_48", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap read_only_16
		{
			get
			{
				object obj = ResourceManager.GetObject("read_only_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap read_only_32
		{
			get
			{
				object obj = ResourceManager.GetObject("read_only_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap remove_16
		{
			get
			{
				object obj = ResourceManager.GetObject("remove_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap remove_32
		{
			get
			{
				object obj = ResourceManager.GetObject("remove_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static string ResetStatsInfoText
		{
			get
			{
				return ResourceManager.GetString("ResetStatsInfoText", resourceCulture);
			}
		}
		internal static string ResetStatsPrompt
		{
			get
			{
				return ResourceManager.GetString("ResetStatsPrompt", resourceCulture);
			}
		}
		internal static global::System.Drawing.Bitmap restore_16
		{
			get
			{
				object obj = ResourceManager.GetObject("restore_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap restore_32
		{
			get
			{
				object obj = ResourceManager.GetObject("restore_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap restore_321
		{
			get
			{
				object obj = ResourceManager.GetObject("restore_321", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap restore_48
		{
			get
			{
				object obj = ResourceManager.GetObject("restore_48", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static string RibbonAppearancePageTitle
		{
			get
			{
				return ResourceManager.GetString("RibbonAppearancePageTitle", resourceCulture);
			}
		}
		internal static string RibbonApplicationsPageTitle
		{
			get
			{
				return ResourceManager.GetString("RibbonApplicationsPageTitle", resourceCulture);
			}
		}
		internal static string RibbonHomePageTitle
		{
			get
			{
				return ResourceManager.GetString("RibbonHomePageTitle", resourceCulture);
			}
		}
		internal static string RibbonPrivacyPageTitle
		{
			get
			{
				return ResourceManager.GetString("RibbonPrivacyPageTitle", resourceCulture);
			}
		}
		internal static string ElteTroWasDisabledBalloonText
		{
			get
			{
				return ResourceManager.GetString("ElteTroWasDisabledBalloonText", resourceCulture);
			}
		}
		internal static string ElteTroWasEnabledBalloonText
		{
			get
			{
				return ResourceManager.GetString("ElteTroWasEnabledBalloonText", resourceCulture);
			}
		}
		internal static string SaveChangesInfoText
		{
			get
			{
				return ResourceManager.GetString("SaveChangesInfoText", resourceCulture);
			}
		}
		internal static string SaveChangesPrompt
		{
			get
			{
				return ResourceManager.GetString("SaveChangesPrompt", resourceCulture);
			}
		}
		internal static string StatsPageInfoText
		{
			get
			{
				return ResourceManager.GetString("StatsPageInfoText", resourceCulture);
			}
		}
		internal static string StatsPageInfoTitle
		{
			get
			{
				return ResourceManager.GetString("StatsPageInfoTitle", resourceCulture);
			}
		}
		internal static global::System.Drawing.Bitmap tech_activity_16
		{
			get
			{
				object obj = ResourceManager.GetObject("tech_activity_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap tech_activity_32
		{
			get
			{
				object obj = ResourceManager.GetObject("tech_activity_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap undo
		{
			get
			{
				object obj = ResourceManager.GetObject("undo", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static string UnhandledError
		{
			get
			{
				return ResourceManager.GetString("UnhandledError", resourceCulture);
			}
		}
		internal static string UpdateFormTitle
		{
			get
			{
				return ResourceManager.GetString("UpdateFormTitle", resourceCulture);
			}
		}
		internal static global::System.Drawing.Bitmap virtualize_16
		{
			get
			{
				object obj = ResourceManager.GetObject("virtualize_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap virtualize_32
		{
			get
			{
				object obj = ResourceManager.GetObject("virtualize_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap web_16
		{
			get
			{
				object obj = ResourceManager.GetObject("web_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		internal static global::System.Drawing.Bitmap web_32
		{
			get
			{
				object obj = ResourceManager.GetObject("web_32", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
	}
}
