/*
 * Builds the whole layout of a popup page in code: two tappable document images with delete icons,
 * four text entries, a submit button, a server message and a scrolling note, all in a rounded
 * panel over the page. Entries and labels bind by property name to the page's binding context, so
 * typed text and the message, note and loading flag travel through those bindings and not through
 * this class. Taps on the images, delete icons, close icon and submit are routed to handler
 * methods of this class. InitializeComponent must run before any of the control fields are read.
 */
using System.Reflection;
using BriteNo.LanguageHelpers;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace BriteNo.Views.Cashier
{
	public partial class UploadKYCDocument : PopupPage {
		/// <summary>
		/// Hold the controls that InitializeComponent builds so other members of the class can
		/// reach them; each is null until the end of that method assigns it.
		/// </summary>
		Grid MainGrid;
		Label lblKycPopup, LblSubmitButton, KycNote1;
		Image ImgClosePopup, KYCDocument1, KYCDocument2, SubmitButton;
		NativeEntry lblPanNo, lblAdharNo, txt_FirstName, txt_LastName;
		ActivityIndicator LoginPageLoder;

		/// <summary>
		/// Creates every control, wires bindings and tap handlers, registers names, fills the
		/// fields and only then sets Content, so the page shows nothing before this runs.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private void InitializeComponent ()
		{
			global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery resourceLoadingQuery = new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery ();
			resourceLoadingQuery.AssemblyName = typeof (global::BriteNo.Views.Cashier.UploadKYCDocument).GetTypeInfo ().Assembly.GetName ();
			resourceLoadingQuery.ResourcePath = "Views/Cashier/UploadKYCDocument.xaml";
			resourceLoadingQuery.Instance = this;
			// Looks up a localized string for a key through TranslateExtension and casts the
			// result to string; the title, submit text and entry placeholders all come from here.
			string Translate (string key)
			{
				return (string)((global::Xamarin.Forms.Xaml.IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue (null);
			}

			// One converter instance is both stored as a resource and used directly in the
			// popupGrid binding below, so the resource key and the binding share the same object.
			var boolConverter = new InverseBooleanConverter ();
			var resources = new ResourceDictionary ();
			// Assigning a new dictionary replaces whatever Resources the page held before, leaving
			// ObjBoolConvert as its only entry.
			Resources = resources;
			resources.Add ("ObjBoolConvert", boolConverter);

			// The popup stays open when the dimmed background is tapped, so the close icon is the
			// only way out that this layout provides.
			CloseWhenBackgroundIsClicked = false;
			HasKeyboardOffset = false;
			// With ScaleIn and ScaleOut both 1 the panel does not change size; opening and closing
			// take 200 ms each from the center, and the background animation still runs.
			Animation = new ScaleAnimation {
				PositionIn = MoveAnimationOptions.Center,
				PositionOut = MoveAnimationOptions.Center,
				ScaleIn = 1,
				ScaleOut = 1,
				DurationIn = 200,
				DurationOut = 200,
				EasingIn = Easing.CubicIn,
				EasingOut = Easing.SpringOut,
				HasBackgroundAnimation = true
			};

			var mainLayout = new RelativeLayout ();

			var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
			// The grid is tied to the parent's full height and width, so its star rows and columns
			// share the whole page area.
			RelativeLayout.SetHeightConstraint (mainGrid, Constraint.RelativeToParent (parent => parent.Height));
			RelativeLayout.SetWidthConstraint (mainGrid, Constraint.RelativeToParent (parent => parent.Width));
			// Columns 2/96/2 and rows 8/84/8 put the panel in the middle cell; on a 400 by 800
			// page that cell is 384 wide and 672 high.
			mainGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) });
			mainGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (96, GridUnitType.Star) });
			mainGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) });
			mainGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (8, GridUnitType.Star) });
			mainGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (84, GridUnitType.Star) });
			mainGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (8, GridUnitType.Star) });

			var popupBackground = new RoundedBox {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow (popupBackground, 1);
			Grid.SetColumn (popupBackground, 1);
			// A dynamic resource keeps the panel style in step if the style with this key is
			// replaced later.
			popupBackground.SetDynamicResource (VisualElement.StyleProperty, "CashierCommonPopupStyle");
			popupBackground.CornerRadius = 5;
			mainGrid.Children.Add (popupBackground);

			var popupGrid = new Grid { RowSpacing = 0, Padding = new Thickness (0) };
			Grid.SetRow (popupGrid, 1);
			Grid.SetColumn (popupGrid, 1);
			// Through the inverse converter the whole popup is disabled while IsShowLoadrPage is
			// true, so no tap or entry reacts during loading.
			popupGrid.SetBinding (VisualElement.IsEnabledProperty, new Binding ("IsShowLoadrPage", converter: boolConverter));
			popupGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (100, GridUnitType.Star) });
			// The 50-unit header row holds the header box, title and close icon in the same cell;
			// they overlap and are placed only by their horizontal options.
			popupGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (50) });
			popupGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (100, GridUnitType.Star) });

			var headerBox = new RoundedBox {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = new Color (0.6705882549285889, 0.6666666865348816, 0.6627451181411743, 1),
				BorderColor = new Color (0.6705882549285889, 0.6666666865348816, 0.6627451181411743, 1),
				BorderThickness = 2,
				CornerRadius = 0,
				Margin = new Thickness (2, 2, 2, 0)
			};
			popupGrid.Children.Add (headerBox);

			var titleLabel = new Label {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.White
			};
			titleLabel.Text = Translate ("lblKycPopup");
			titleLabel.FontSize = 22;
			popupGrid.Children.Add (titleLabel);

			var closeImage = new Image ();
			// The path "." binds Source to the source object itself rather than to one of its
			// properties.
			closeImage.SetBinding (Image.SourceProperty, new Binding (".", source: AnimationCLS.IconCircle_PopupPageClose));
			closeImage.WidthRequest = 32;
			closeImage.HeightRequest = 32;
			closeImage.HorizontalOptions = LayoutOptions.End;
			closeImage.VerticalOptions = LayoutOptions.Center;
			closeImage.Margin = new Thickness (5);
			var closeTap = new TapGestureRecognizer ();
			closeTap.Tapped += OnBtnClosePopup;
			closeImage.GestureRecognizers.Add (closeTap);
			popupGrid.Children.Add (closeImage);

			var formGrid = new Grid {
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = new Thickness (5, 5, 5, 10),
				Padding = new Thickness (0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent
			};
			// The form takes the star row under the header, so only what the fixed rows need
			// beyond that space is cut off.
			Grid.SetRow (formGrid, 1);
			// All form rows have fixed heights. From top to bottom they are: 120 for the document
			// images, 40 for captions and delete icons, 30 for the server's message, four 55 rows for
			// entries 3–6, 50 for submit, 20 for the note title and 110 for the note. That totals 480
			// units, and content taller than the star row is not scrolled.
			foreach (var height in new double[] { 120, 40, 30, 55, 55, 55, 55, 50, 20, 110 })
				formGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (height) });
			// Star widths 30/20/30/20 split the form into two halves; on a 300-wide form the
			// columns are 90, 60, 90 and 60, so each image spans 150.
			foreach (var width in new double[] { 30, 20, 30, 20 })
				formGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (width, GridUnitType.Star) });

			// The 120 height fills the first form row exactly; the tap on this image goes to
			// OnImageClick, while the second image uses OnKYCDocument2.
			var panDocumentImage = new Image {
				Aspect = Aspect.Fill,
				Source = "AddFiles",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				HeightRequest = 120,
				WidthRequest = 120,
				Margin = new Thickness (0, 0, 5, 0)
			};
			Grid.SetColumnSpan (panDocumentImage, 2);
			var panDocumentTap = new TapGestureRecognizer ();
			panDocumentTap.Tapped += OnImageClick;
			panDocumentImage.GestureRecognizers.Add (panDocumentTap);
			formGrid.Children.Add (panDocumentImage);

			var panCardLabel = new Label {
				FontSize = 14,
				Text = "Pan Card",
				LineBreakMode = LineBreakMode.NoWrap,
				TextColor = Color.Black,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness (5)
			};
			Grid.SetRow (panCardLabel, 1);
			Grid.SetColumnSpan (panCardLabel, 2);
			formGrid.Children.Add (panCardLabel);

			var panDeleteImage = new Image {
				Source = "delete",
				HeightRequest = 30,
				WidthRequest = 30,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End
			};
			// Column 1 with End alignment puts this icon at the right edge of the left half,
			// beside its caption.
			Grid.SetRow (panDeleteImage, 1);
			Grid.SetColumn (panDeleteImage, 1);
			var panDeleteTap = new TapGestureRecognizer ();
			panDeleteTap.Tapped += OnDelete1Click;
			panDeleteImage.GestureRecognizers.Add (panDeleteTap);
			formGrid.Children.Add (panDeleteImage);

			var adharDocumentImage = new Image {
				Aspect = Aspect.Fill,
				Source = "AddFiles",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				HeightRequest = 120,
				WidthRequest = 120,
				Margin = new Thickness (5, 0, 0, 0)
			};
			Grid.SetColumn (adharDocumentImage, 2);
			Grid.SetColumnSpan (adharDocumentImage, 2);
			var adharDocumentTap = new TapGestureRecognizer ();
			adharDocumentTap.Tapped += OnKYCDocument2;
			adharDocumentImage.GestureRecognizers.Add (adharDocumentTap);
			formGrid.Children.Add (adharDocumentImage);

			var adharCardLabel = new Label {
				FontSize = 14,
				Text = "Aadhar Card",
				LineBreakMode = LineBreakMode.NoWrap,
				TextColor = Color.Black,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness (5)
			};
			Grid.SetRow (adharCardLabel, 1);
			Grid.SetColumn (adharCardLabel, 2);
			Grid.SetColumnSpan (adharCardLabel, 2);
			formGrid.Children.Add (adharCardLabel);

			var adharDeleteImage = new Image {
				Source = "delete",
				HeightRequest = 30,
				WidthRequest = 30,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End
			};
			Grid.SetRow (adharDeleteImage, 1);
			// Column 3 with End alignment puts this icon at the right edge of the whole form.
			Grid.SetColumn (adharDeleteImage, 3);
			var adharDeleteTap = new TapGestureRecognizer ();
			adharDeleteTap.Tapped += OnDelete2Click;
			adharDeleteImage.GestureRecognizers.Add (adharDeleteTap);
			formGrid.Children.Add (adharDeleteImage);

			// A refused upload's message from the server, as the cashier page shows its answers.
			var messageLabel = new Label {
				FontSize = 13,
				TextColor = Color.FromHex ("#F5A623"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (messageLabel, 2);
			Grid.SetColumnSpan (messageLabel, 4);
			messageLabel.SetBinding (Label.TextProperty, "WithdrawMsg");
			// Visibility is bound separately from the text, so a message can be present in the
			// context yet stay hidden until IsShowWithdrawMsg is true.
			messageLabel.SetBinding (VisualElement.IsVisibleProperty, "IsShowWithdrawMsg");
			formGrid.Children.Add (messageLabel);

			// Builds one borderless entry that spans all four columns in the given row, binds its
			// text to textPath and takes a translated placeholder for placeholderKey.
			NativeEntry CreateEntry (int row, string textPath, string placeholderKey)
			{
				var entry = new NativeEntry { IsShowBGC = true };
				Grid.SetRow (entry, row);
				Grid.SetColumnSpan (entry, 4);
				// Entry.Text binds two-way by default, so typed text flows back into the bound
				// property on the context.
				entry.SetBinding (Entry.TextProperty, textPath);
				entry.Placeholder = Translate (placeholderKey);
				entry.VerticalOptions = LayoutOptions.CenterAndExpand;
				entry.HorizontalOptions = LayoutOptions.FillAndExpand;
				entry.SetDynamicResource (VisualElement.StyleProperty, "CommonEntryPlaceholder");
				entry.FontSize = 16;
				entry.TextColor = Color.Black;
				entry.IsBorderless = true;
				entry.Margin = new Thickness (10, 0, 10, 0);
				return entry;
			}

			var panEntry = CreateEntry (3, "PANCardNumber", "lblPanNo");
			formGrid.Children.Add (panEntry);

			var adharEntry = CreateEntry (4, "AdharCardNumber", "lblAdharNo");
			// Only the second entry gets IsOnlyNumbersProperty; the other three accept any text.
			adharEntry.SetValue (NativeEntry.IsOnlyNumbersProperty, true);
			formGrid.Children.Add (adharEntry);

			var firstNameEntry = CreateEntry (5, "PlayerFirstName", "lblFirstName");
			formGrid.Children.Add (firstNameEntry);

			var lastNameEntry = CreateEntry (6, "PlayerLastName", "lblLastName");
			formGrid.Children.Add (lastNameEntry);

			// The button image and its label share row 7; the label is added later, so it draws on
			// top of the image.
			var submitImage = new Image {
				Source = "BtnBlank",
				BackgroundColor = Color.Transparent,
				WidthRequest = 164,
				HeightRequest = 40,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center
			};
			Grid.SetRow (submitImage, 7);
			Grid.SetColumnSpan (submitImage, 4);
			var submitImageTap = new TapGestureRecognizer ();
			submitImageTap.Tapped += OnSubmitButton;
			submitImage.GestureRecognizers.Add (submitImageTap);
			formGrid.Children.Add (submitImage);

			var submitLabel = new Label {
				FontSize = 20,
				TextColor = new Color (0.1725490242242813, 0.1764705926179886, 0.18039216101169586, 1)
			};
			Grid.SetRow (submitLabel, 7);
			Grid.SetColumnSpan (submitLabel, 4);
			submitLabel.Text = Translate ("LblSubmitButton");
			submitLabel.VerticalOptions = LayoutOptions.Center;
			submitLabel.HorizontalOptions = LayoutOptions.Center;
			var submitLabelTap = new TapGestureRecognizer ();
			// Both the image and the label send their taps to OnSubmitButton, so tapping the text
			// submits just as tapping the button does.
			submitLabelTap.Tapped += OnSubmitButton;
			submitLabel.GestureRecognizers.Add (submitLabelTap);
			formGrid.Children.Add (submitLabel);

			var noteTitleLabel = new Label {
				TextColor = Color.Black,
				Text = "Note:",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start,
				Margin = new Thickness (3, 0, 0, 0)
			};
			Grid.SetRow (noteTitleLabel, 8);
			Grid.SetColumnSpan (noteTitleLabel, 4);
			// Only on iOS is the note title set to 13; other platforms keep the default size.
			if (Device.RuntimePlatform == Device.iOS)
				noteTitleLabel.FontSize = 13;
			formGrid.Children.Add (noteTitleLabel);

			// The note row is fixed at 110, so a longer note scrolls inside this view rather than
			// growing the row.
			var noteScrollView = new ScrollView {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0, 0, 0, 5)
			};
			Grid.SetRow (noteScrollView, 9);
			Grid.SetColumnSpan (noteScrollView, 4);

			var noteLabel = new Label { TextColor = Color.Black };
			noteLabel.SetBinding (Label.TextProperty, "KYCNote");
			noteLabel.VerticalOptions = LayoutOptions.Center;
			noteLabel.HorizontalOptions = LayoutOptions.Start;
			noteLabel.Margin = new Thickness (5, 0, 0, 0);
			// As with the title, the note's size of 12 applies only on iOS.
			if (Device.RuntimePlatform == Device.iOS)
				noteLabel.FontSize = 12;
			noteScrollView.Content = noteLabel;
			formGrid.Children.Add (noteScrollView);

			popupGrid.Children.Add (formGrid);

			var loader = new ActivityIndicator {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Color = new Color (0.09019608050584793, 0.46666666865348816, 0.8078431487083435, 1)
			};
			// The loader shares row 1 with the form and is added after it, so it is drawn over the
			// form; IsRunning and IsVisible follow the same flag that disables the popup.
			Grid.SetRow (loader, 1);
			loader.SetBinding (ActivityIndicator.IsRunningProperty, "IsShowLoadrPage");
			loader.SetBinding (VisualElement.IsVisibleProperty, "IsShowLoadrPage");
			popupGrid.Children.Add (loader);

			mainGrid.Children.Add (popupGrid);
			// No position constraint is given; the width and height constraints set on mainGrid
			// earlier still apply.
			mainLayout.Children.Add (mainGrid, (Constraint)null);

			// An existing name scope on the page is reused; a new one is made only when none is
			// attached.
			global::Xamarin.Forms.Internals.INameScope nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope (this) ?? new global::Xamarin.Forms.Internals.NameScope ();
			global::Xamarin.Forms.Internals.NameScope.SetNameScope (this, nameScope);

			// Registers an element under a name in the page's scope and copies the name into
			// StyleId only when StyleId is still unset, so a StyleId set earlier is kept.
			void RegisterName (string name, Element element)
			{
				nameScope.RegisterName (name, element);
				if (element.StyleId == null)
					element.StyleId = name;
			}

			RegisterName ("MainGrid", mainGrid);
			RegisterName ("lblKycPopup", titleLabel);
			RegisterName ("ImgClosePopup", closeImage);
			RegisterName ("KYCDocument1", panDocumentImage);
			RegisterName ("KYCDocument2", adharDocumentImage);
			RegisterName ("lblPanNo", panEntry);
			RegisterName ("lblAdharNo", adharEntry);
			RegisterName ("txt_FirstName", firstNameEntry);
			RegisterName ("txt_LastName", lastNameEntry);
			RegisterName ("SubmitButton", submitImage);
			RegisterName ("LblSubmitButton", submitLabel);
			RegisterName ("KycNote1", noteLabel);
			// The message label is reachable only by this name, because no field is assigned for
			// it below.
			RegisterName ("lblWithdrawMsg", messageLabel);
			RegisterName ("LoginPageLoder", loader);

			// Fields are filled after registration, so each field and its registered name point to
			// the same control.
			MainGrid = mainGrid;
			lblKycPopup = titleLabel;
			ImgClosePopup = closeImage;
			KYCDocument1 = panDocumentImage;
			KYCDocument2 = adharDocumentImage;
			lblPanNo = panEntry;
			lblAdharNo = adharEntry;
			txt_FirstName = firstNameEntry;
			txt_LastName = lastNameEntry;
			SubmitButton = submitImage;
			LblSubmitButton = submitLabel;
			KycNote1 = noteLabel;
			LoginPageLoder = loader;

			// Setting Content last shows the finished tree, with all bindings and handlers already
			// attached.
			Content = mainLayout;
		}
	}
}
