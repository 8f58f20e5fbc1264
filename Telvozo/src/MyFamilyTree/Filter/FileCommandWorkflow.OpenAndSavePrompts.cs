/*
 * Drives the prompts around opening and saving a family file: it picks a file through FileChooser,
 * asks the user through message boxes, and routes each outcome to a view or an
 * InvocationCodeState. Several methods first store an MSGFLT tag (SaveAs, AutoSave, Load, Search)
 * on the object returned by UpdateSupportedResolver. MapStruct, attached to the FileLoader as an
 * EventHandler, later reads that tag back to choose its follow-up, so the tag has to be stored
 * before that work starts. In the prompt helpers, Cancel stops the flow and No continues straight
 * on.
 */
using System;
using Telvozo.MyFamilyTree;
using Telvozo.Listeners;
using static Telvozo.Shared.PasswordNavigation;

using MyFamilyTree.Workers;
using MyFamilyTree.Identifiers;
using System.Windows;

namespace MyFamilyTree.Filter
{
	internal static partial class FileCommandWorkflow
	{
		/// <summary>
		/// Opens the file named in init, or one the user picks. If StartSupportedWriter(init) is
		/// true or the first TestSupportedResolver check matches, the protected-open chooser is
		/// shown and its first selection replaces init. Each early exit reports FileOpen or
		/// FileLogin through IncludeSupportedResolver. Only a name that passes both checks reaches
		/// EnableSupportedProperty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void WriteStruct(string init = "")
		{
			SearchSupportedResolver(GetSupportedResolver(VisitSupportedResolver()), new Action(PostTokenizer), new object[0]);
			// A Cancel from OrderSupportedProperty ends the open before any chooser appears and
			// reports FileOpen.
			if (OrderSupportedProperty() == MessageBoxResult.Cancel)
			{
				IncludeSupportedResolver(InvocationCodeState.FileOpen);
				return;
			}

			if (StartSupportedWriter(init) || TestSupportedResolver(init, AssetSupportedResolver(38690)))
			{
				var fileTypes = FileChooser.FileType.AllFamilyx;
				string[] fileNames = FileChooser.ShowDialog(FileChooser.FileChooserMode.OpenProtected, fileTypes, CancelSupportedProperty(), String.Empty, null);
				// Only the first selected name is used. A null array from the dialog makes init
				// null, and that null is what StartSupportedWriter checks next.
				init = fileNames != null ? fileNames[0] : null;
				if (StartSupportedWriter(init))
				{
					IncludeSupportedResolver(InvocationCodeState.FileOpen);
					return;
				}
			}

			// When the second check matches and CloneSupportedProperty is false for the loader,
			// the file is not opened here. Instead, the Search tag and the file name are stored on
			// the shared object, and FileLogin is reported.
			if (TestSupportedResolver(init, AssetSupportedResolver(29352)) && !CloneSupportedProperty(ReadSupportedWriter(NewSupportedWriter())))
			{
				DisableSupportedResolver(UpdateSupportedResolver(), MSGFLT.Search);
				QuerySupportedResolver(UpdateSupportedResolver(), init);
				IncludeSupportedResolver(InvocationCodeState.FileLogin);
				return;
			}

			EnableSupportedProperty(init);
		}

		/// <summary>
		/// Tags the shared object with Load, reports SaveCancel and calls RestartSupportedProperty.
		/// It then passes the loader's current handler and a new MapStruct handler through
		/// VerifySupportedWriter, stores the result with RemoveGetter, and hands the loader to
		/// DeleteSupportedResolver.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void EnableStruct(object last)
		{
			DisableSupportedResolver(UpdateSupportedResolver(), MSGFLT.Load);
			IncludeSupportedResolver(InvocationCodeState.SaveCancel);
			RestartSupportedProperty();

			var fileLoader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
			fileLoader.RemoveGetter((EventHandler<EventArgs>)VerifySupportedWriter(fileLoader.FillGetter(), new EventHandler<EventArgs>(MapStruct)));

			DeleteSupportedResolver(ReadSupportedWriter(NewSupportedWriter()), ManageSupportedWriter(NewSupportedWriter()), last);
		}

		/// <summary>
		/// Does the same steps as EnableStruct, except that the final call is SortSupportedResolver
		/// with both value and selection.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void RateStruct(object value, object selection)
		{
			DisableSupportedResolver(UpdateSupportedResolver(), MSGFLT.Load);
			IncludeSupportedResolver(InvocationCodeState.SaveCancel);
			RestartSupportedProperty();

			var fileLoader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
			fileLoader.RemoveGetter((EventHandler<EventArgs>)VerifySupportedWriter(fileLoader.FillGetter(), new EventHandler<EventArgs>(MapStruct)));

			SortSupportedResolver(ReadSupportedWriter(NewSupportedWriter()), ManageSupportedWriter(NewSupportedWriter()), value, selection);
		}

		/// <summary>
		/// Handles the loader's callback. It first passes its own handler through
		/// LoginSupportedWriter, not VerifySupportedWriter. When PatchSupportedResolver is false,
		/// it shows an OK/Cancel warning: OK calls AwakeSupportedProperty and skips every
		/// tag-driven step below, and Cancel carries on as if the check had passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapStruct(object sender, object col)
		{
			var fileLoader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
			fileLoader.RemoveGetter((EventHandler<EventArgs>)LoginSupportedWriter(fileLoader.FillGetter(), new EventHandler<EventArgs>(MapStruct)));

			if (!PatchSupportedResolver(ReadSupportedWriter(NewSupportedWriter())) &&
				InstantiateSupportedWriter(ForgotSupportedResolver(InstantiateSupportedResolver(), ConnectSupportedResolver(UpdateSupportedResolver())), RateSupportedWriter(), MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
			{
				AwakeSupportedProperty();
				return;
			}

			ListSupportedProperty(MoveSupportedProperty(), AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter())));
			// The tag and the string are both read before ValidateSupportedResolver runs on the
			// same object, so both switches act on the values held at that point.
			MSGFLT msgFlt = DestroySupportedProperty(UpdateSupportedResolver());
			string instanceStub = (string)PopSupportedProperty(UpdateSupportedResolver());
			ValidateSupportedResolver(UpdateSupportedResolver());

			// The first switch picks one of two shared steps by tag group, and the second runs the
			// step for the single tag. Load and Search appear in neither switch, so they get only
			// the steps above.
			switch (msgFlt)
			{
				case MSGFLT.None:
				case MSGFLT.Protect:
				case MSGFLT.Spell:
				case MSGFLT.AutoSave:
				case MSGFLT.SaveAs:
					CustomizeSupportedProperty(AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter())));
					break;
				case MSGFLT.New:
				case MSGFLT.Welcome:
				case MSGFLT.Close:
					ExcludeSupportedProperty();
					break;
			}

			switch (msgFlt)
			{
				case MSGFLT.None:
					ReflectSupportedProperty();
					break;
				// Close calls ResetSupportedProperty(true), then passes InvokeSupportedResolver's
				// result to IncludeSupportedProperty only when that result is not null.
				case MSGFLT.Close:
					ResetSupportedProperty(true);
					object resolved = InvokeSupportedResolver(VisitSupportedResolver());
					if (resolved != null)
						IncludeSupportedProperty(resolved);
					break;
				case MSGFLT.Spell:
					AssetSupportedProperty();
					break;
				case MSGFLT.SaveAs:
					// SaveAs uses the string captured from PopSupportedProperty, which is the same
					// getter RevertStruct reads.
					UpdateSupportedProperty(instanceStub);
					break;
				case MSGFLT.AutoSave:
					ViewSupportedProperty(ApplicationNavigation.AppView.Chart);
					ValidateSupportedProperty();
					break;
				case MSGFLT.Welcome:
					ViewSupportedProperty(ApplicationNavigation.AppView.Welcome);
					break;
				case MSGFLT.Protect:
					FindSupportedProperty(InitSupportedProperty(), ProtectionPageSettings.ProtectionPageKind.ProtectionAdd);
					ViewSupportedProperty(ApplicationNavigation.AppView.Protection);
					break;
				case MSGFLT.New:
					ViewSupportedProperty(ApplicationNavigation.AppView.NewFamily);
					break;
			}
		}

		/// <summary>
		/// Maps an InvocationCodeState to its follow-up. FileLogin opens the password view in
		/// create mode, SaveCancel records the Saved action, and FileOpen calls
		/// ValidateSupportedResolver and then ReflectSupportedProperty. Every value without its own
		/// case, None included, shows the chart view.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ForgotStruct(InvocationCodeState asset)
		{
			switch (asset)
			{
				case InvocationCodeState.FileLogin:
					TestSupportedProperty(ConnectSupportedProperty(), PasswordView.PasswordCreate);
					DisableSupportedProperty(LogoutSupportedWriter(), ApplicationNavigation.AppView.Password);
					break;
				case InvocationCodeState.SaveCancel:
					DeleteSupportedProperty(ApplicationNavigation.AppAction.Saved);
					break;
				case InvocationCodeState.FileOpen:
					ValidateSupportedResolver(UpdateSupportedResolver());
					ReflectSupportedProperty();
					break;
				// Clears methodStub, resets the data collection and both loaders (skipping any
				// that are null), passes null to FindSupportedResolver, then ends with the same
				// two calls as FileOpen.
				case InvocationCodeState.InverseMove:
					methodStub = false;
					var collection = (DataCollection)DefineSupportedResolver();
					if (collection != null)
						collection.Reset();
					FindSupportedResolver(null);
					var registeredLoader = (FileLoader)RegisterSupportedWriter();
					if (registeredLoader != null)
						registeredLoader.TestIssuer();
					var publishedLoader = (FileLoader)PublishSupportedProperty();
					if (publishedLoader != null)
						publishedLoader.TestIssuer();
					QuerySupportedProperty();
					ValidateSupportedResolver(UpdateSupportedResolver());
					ReflectSupportedProperty();
					break;
				default:
					ViewSupportedProperty(ApplicationNavigation.AppView.Chart);
					break;
			}
		}

		/// <summary>
		/// Returns only Cancel or Yes. Cancel requires FlushSupportedProperty to return 0 and
		/// GetSupportedProperty to then be true. Any nonzero count returns Yes without calling
		/// VisitSupportedProperty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static MessageBoxResult CloneStruct()
		{
			if (FlushSupportedProperty(CollectSupportedProperty()) == 0)
			{
				VisitSupportedProperty(SortSupportedProperty());
				if (GetSupportedProperty(UpdateSupportedResolver()))
					return MessageBoxResult.Cancel;
			}

			return MessageBoxResult.Yes;
		}
		/// <summary>
		/// Returns Cancel, without dispatching PostTokenizer, when OrderSupportedProperty cancels.
		/// The Yes/No/Cancel prompt appears only when all four checks pass, including a nonzero
		/// People count and a current view other than Welcome. A Yes answer calls
		/// SelectSupportedProperty first. With no prompt, the method calls
		/// ValidateSupportedResolver and returns No.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static MessageBoxResult DisableStruct()
		{
			if (OrderSupportedProperty() == MessageBoxResult.Cancel) return MessageBoxResult.Cancel;

			SearchSupportedResolver(GetSupportedResolver(VisitSupportedResolver()), new Action(PostTokenizer), new object[0]);
			string itemUndo = (string)SearchSupportedProperty();
			MSGFLT msgTest = DestroySupportedProperty(UpdateSupportedResolver());
			// Under the Protect tag, the prompt text comes from SetupSupportedProperty rather than
			// SearchSupportedProperty.
			if (msgTest == MSGFLT.Protect)
				itemUndo = (string)SetupSupportedProperty();

			if (ComputeSupportedProperty(ReadSupportedWriter(NewSupportedWriter())) &&
				PushSupportedProperty(((FamilyTreeData)NewSupportedWriter()).People) != 0 &&
				!RunSupportedProperty(ReadSupportedWriter(NewSupportedWriter())) &&
				FillSupportedProperty(LogoutSupportedWriter()) != ApplicationNavigation.AppView.Welcome)
			{
				MessageBoxResult result = InstantiateSupportedWriter(itemUndo, PrintSupportedProperty(), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
				if (result == MessageBoxResult.Yes)
					SelectSupportedProperty();
				return result;
			}

			ValidateSupportedResolver(UpdateSupportedResolver());
			return MessageBoxResult.No;
		}

		/// <summary>
		/// A def for which LogoutSupportedProperty is true ends at ResolveSupportedWriter(None).
		/// Otherwise, the SaveAs tag and def are stored on the shared object, where MapStruct reads
		/// the tag, before RevertSupportedResolver is asked. On the answer, Cancel calls
		/// ValidateSupportedResolver, No calls StartSupportedProperty with def, and Yes does
		/// nothing more here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CountStruct(object def)
		{
			if (LogoutSupportedProperty(def))
			{
				ResolveSupportedWriter(InvocationCodeState.None);
				return;
			}

			RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.SaveAs);
			SetSupportedProperty(UpdateSupportedResolver(), def);

			MessageBoxResult fileChanged = RevertSupportedResolver();
			if (fileChanged == MessageBoxResult.Cancel)
				ValidateSupportedResolver(UpdateSupportedResolver());
			else if (fileChanged == MessageBoxResult.No)
				StartSupportedProperty(def);
		}
		/// <summary>
		/// Follows the CountStruct pattern with the AutoSave tag. Here No calls
		/// ValidateSupportedProperty directly, the same call MapStruct makes for AutoSave after
		/// switching to the chart view.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ComputeStruct()
		{
			RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.AutoSave);

			MessageBoxResult saveFileChanged = RevertSupportedResolver();
			if (saveFileChanged == MessageBoxResult.Cancel)
				ValidateSupportedResolver(UpdateSupportedResolver());
			else if (saveFileChanged == MessageBoxResult.No)
				ValidateSupportedProperty();
		}
		/// <summary>
		/// Passes the string-valued entry of the shared object, read through PopSupportedProperty,
		/// together with value to ResolveSupportedProperty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RevertStruct(object value)
		{
			ResolveSupportedProperty(PopSupportedProperty(UpdateSupportedResolver()), value);
		}

		/// <summary>
		/// Shows the standard open dialog for all file types. A name for which StartSupportedWriter
		/// or LogoutSupportedProperty returns true goes to ResolveSupportedWriter(None); any other
		/// name goes to StartSupportedProperty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void OrderTokenizer()
		{
			var fileTypes = FileChooser.FileType.AllMyFamilyTreeFiles;
			string[] fileNames = FileChooser.ShowDialog(FileChooser.FileChooserMode.Open, fileTypes, NewSupportedProperty(), String.Empty, null);
			string fileName = fileNames != null ? fileNames[0] : null;

			if (StartSupportedWriter(fileName) || LogoutSupportedProperty(fileName))
				ResolveSupportedWriter(InvocationCodeState.None);
			else
				StartSupportedProperty(fileName);
		}
	}
}
