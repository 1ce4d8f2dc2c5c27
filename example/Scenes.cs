// The scenes, built as their scene files would: the objects the scripts look up, named as the
// scripts find them, fields filled, popups inactive and prefabs kept out of the scene. Art is a
// blank sprite named as the tables name it.
using System.Collections.Generic;
using System.Linq;
using GoogleFu;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code. Register hands the builder methods to SceneManager, and the
/// private helpers below create, wire and store every object and prefab the builders use.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Scene names are compared as written, spaces and case included. Login and Main are also
	/// copied into fields of LoadSceneAutomatically and LoginManager, and Main, Achievements and
	/// Admin into scene buttons.
	/// </summary>
	public const string First = "Start";
	public const string Login = "APEX-LOGIN";
	public const string Loading = "Loading";
	public const string Main = "APEX-MAIN APP";
	public const string Achievements = "APEX - Achievements";
	public const string Admin = "Admin";
	public const string BackEnd = "BackEnd";

	public static void Register()
	{
		// Each builder is passed as a method group and is not run here, so registering builds no
		// objects.
		SceneManager.Register(First, FirstScene);
		SceneManager.Register(Login, LoginScene);
		SceneManager.Register(Loading, LoadingScene);
		SceneManager.Register(Main, MainScene);
		SceneManager.Register(Achievements, AchievementsScene);
		SceneManager.Register(Admin, AdminScene);
		SceneManager.Register(BackEnd, BackEndScene);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		// With worldPositionStays false, the child keeps its local position, rotation and scale as
		// given under the parent; with no parent the object is a root. Passing active false is how
		// every popup and hidden panel here starts out.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		// Parent and active behave as in Obj. Only the component is returned, so callers reach the
		// object through its gameObject.
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static Button Btn(string name, GameObject parent, params UnityAction[] onClick)
	{
		Button button = Add<Button>(name, parent);
		// Listeners are added in the order passed. With two actions, such as popUp.PlayBack then
		// closer.OnClick, the first is added before the second.
		foreach (UnityAction call in onClick) button.onClick.AddListener(call);
		return button;
	}

	static Toggle Tab(string name, GameObject parent, UnityAction onChange)
	{
		Toggle toggle = Add<Toggle>(name, parent);
		// The listener takes no argument, so it runs the same way whether the toggle turns on or
		// off.
		toggle.onValueChanged.AddListener(onChange);
		return toggle;
	}

	/// <summary>
	/// An inactive popup with a button that closes it.
	/// </summary>
	static GameObject PopUp(string name, GameObject parent, string message = "")
	{
		// The popup starts inactive. Its ActivateGameObject is put on the popup itself, and the OK
		// button, named after the popup, passes the popup to Deactivate. Callers add their own
		// children after Message and OK.
		GameObject popUp = Obj(name, parent, false);
		Label("Message", popUp, message);
		ActivateGameObject closer = popUp.AddComponent<ActivateGameObject>();
		Btn(name + "OK", popUp, () => closer.Deactivate(popUp));
		return popUp;
	}

	static GameObject Prefab(GameObject go)
	{
		// Callers keep the returned object, not the one passed in, so every prefab field holds
		// what SceneManager.Prefab returns; the input is built by Obj as a root.
		return SceneManager.Prefab(go);
	}

	static List<Sprite> Sprites(IEnumerable<string> names)
	{
		// Repeated names give a single sprite, so two rows naming the same image yield one Sprite.
		return names.Distinct().Select(n => new Sprite(n)).ToList();
	}

	static LoadScene SceneButton(string name, GameObject parent, string sceneName)
	{
		// Every scene button plays "button_next" and gets a Button on the same object that calls
		// loader.OnClick. Main's Reload passes an empty sceneName.
		LoadScene loader = Add<LoadScene>(name, parent);
		loader.sceneName = sceneName;
		loader.audioName = "button_next";
		loader.gameObject.AddComponent<Button>().onClick.AddListener(loader.OnClick);
		return loader;
	}

	/// <summary>
	/// An achievement on the achievements screen, and the pop-up of a new one.
	/// </summary>
	static GameObject AchievementItem(string name)
	{
		// Used twice: FirstScene keeps it as the new-achievement popup, and AchievementsScene
		// keeps it as its list item, adding a Button there. Root and Icon start gray; title and
		// description start empty.
		GameObject item = Obj(name);
		item.AddComponent<Image>().color = Color.gray;
		AchievementDisplay display = item.AddComponent<AchievementDisplay>();
		display.image = Add<Image>("Icon", item);
		display.image.color = Color.gray;
		display.title = Label("Title", item);
		display.description = Label("Description", item);
		return Prefab(item);
	}

	static GameObject ListItem(string name)
	{
		// Holds only a Text and a Button. AdminScene adds UserListItem to the returned copy for
		// its user list.
		GameObject item = Obj(name);
		item.AddComponent<Text>();
		item.AddComponent<Button>();
		return Prefab(item);
	}

	static void FirstScene()
	{
		GameObject canvas = Obj("Canvas");
		// Setting tag through the component tags its GameObject. Only this camera gets MainCamera;
		// LogoCamera does not.
		Obj("Main Camera").AddComponent<Camera>().tag = "MainCamera";
		UIViewport viewport = Add<Camera>("LogoCamera").gameObject.AddComponent<UIViewport>();
		// The logo corners are world positions: top-left (100, 500) and bottom-right (300, 200)
		// give a box 200 wide and 300 tall.
		viewport.topLeft = Obj("LogoTopLeft").transform;
		viewport.topLeft.position = new Vector3(100, 500, 0);
		viewport.bottomRight = Obj("LogoBottomRight").transform;
		viewport.bottomRight.position = new Vector3(300, 200, 0);

		GameObject hud = Obj("GameInfo", canvas);
		// GameInfo, AchievementsManager and CardsManager share this one tagged object with a
		// CanvasGroup. It is placed 540 up inside the canvas and sized 800 by 120.
		hud.tag = "GameInfo";
		hud.transform.localPosition = new Vector3(0, 540, 0);
		((RectTransform)hud.transform).sizeDelta = new Vector2(800, 120);
		GameInfo info = hud.AddComponent<GameInfo>();
		AchievementsManager achievements = hud.AddComponent<AchievementsManager>();
		CardsManager cards = hud.AddComponent<CardsManager>();
		hud.AddComponent<CanvasGroup>();
		// Loading, Config and Search start inactive, while the labels and image below stay visible
		// on the HUD.
		info.loading = Obj("LoadingIndicator", hud, false);
		info.name = Label("Name", hud);
		info.title = Label("Title", hud);
		info.level = Label("Level", hud);
		info.cupons = Label("Cupons", hud);
		info.image = Add<Image>("Image", hud);

		info.config = Obj("Config", hud, false);
		info.config.AddComponent<Animator>();
		// The two sound tabs set volume 1 and 0. CancelConfig sits inside the same inactive panel.
		info.soundOn = Tab("SoundOn", info.config, () => info.SetVolume(1));
		info.soundOff = Tab("SoundOff", info.config, () => info.SetVolume(0));
		Btn("CancelConfig", info.config, info.CancelConfig);
		TurnButton configButton = Add<TurnButton>("ConfigButton", hud);
		// The config button turns the Config panel and names GameInfo's method as the plain string
		// "FixMainScreen", which nothing here checks against GameInfo.
		configButton.objectToTurn = info.config;
		configButton.classToCall = info;
		configButton.functionToCall = "FixMainScreen";
		configButton.gameObject.AddComponent<Button>().onClick.AddListener(configButton.OnClick);

		info.search = Obj("Search", hud, false);
		info.search.AddComponent<Animator>();
		SearchList searcher = info.search.AddComponent<SearchList>();
		info.search.AddComponent<SearchCompanyButton>().searcher = searcher;
		searcher.searchField = Label("SearchField", info.search);
		// The InputField goes on the label object, and each change of text calls
		// FilterWithDelay(0.5f).
		searcher.searchField.gameObject.AddComponent<InputField>().onValueChanged.AddListener(() => searcher.FilterWithDelay(0.5f));
		searcher.content = Obj("Companies", info.search).transform;
		// Results are Company items from ListItem, placed under Companies, and the message
		// "ChooseCompany" is aimed at the Search panel.
		searcher.itemPrefab = ListItem("Company");
		searcher.target = info.search;
		searcher.targetMessage = "ChooseCompany";
		// Both buttons call SearchSwap(0.5f), so the same call opens and closes the panel.
		// SearchButton sits on the HUD so it stays clickable while the panel is inactive;
		// CloseSearch sits inside it.
		Btn("SearchButton", hud, () => info.SearchSwap(0.5f));
		Btn("CloseSearch", info.search, () => info.SearchSwap(0.5f));

		achievements.achievementPopUp = AchievementItem("AchievementPopUp");
		// The image column gives four distinct names (ach_welcome, ach_collector, ach_fan and
		// ach_explorer), so four sprites are made.
		achievements.achievementsImages = Sprites(Achievements_GoogleFu.Instance.Rows.Select(r => r._image));
		cards.newCardsPopUp = NewCardsPopUpPrefab();

		// A root object holding the two scene names: Login as loginScene and Main as sceneToLoad.
		LoadSceneAutomatically automatic = Add<LoadSceneAutomatically>("LoadSceneAutomatically");
		automatic.loginScene = Login;
		automatic.sceneToLoad = Main;
	}

	static GameObject NewCardsPopUpPrefab()
	{
		GameObject go = Obj("NewCardsPopUp");
		NewCardsPopUp popUp = go.AddComponent<NewCardsPopUp>();
		// The TurnButton sits on the popup and turns the popup itself; its classToCall and
		// functionToCall stay unset.
		TurnButton closer = go.AddComponent<TurnButton>();
		closer.objectToTurn = go;
		Label("Message", go, "You have a new card!");
		// SeeLater runs PlayBack and then closer.OnClick; SeeCard runs SendToCard and then
		// closer.OnClick.
		popUp.seeLater = Btn("SeeLater", go, popUp.PlayBack, closer.OnClick).gameObject;
		popUp.highlight = Obj("Highlight", go, false);
		popUp.tutorialTexts = Label("TutorialTexts", go, "Your first pack is waiting: open it!").gameObject;
		// Label has no active parameter, so the tutorial text is made visible and then switched
		// off, ending hidden like Highlight.
		popUp.tutorialTexts.SetActive(false);
		Btn("SeeCard", go, popUp.SendToCard, closer.OnClick);
		return Prefab(go);
	}

	static void LoginScene()
	{
		Obj("Canvas");
		// The label starts empty. LBL_WELCOME is the first row name in GoogleFuLabels, whose text
		// is "Welcome to your card collection".
		Label("Welcome", null).gameObject.AddComponent<GoogleFuLabel>().ID = "LBL_WELCOME";
		GameObject go = Obj("LoginManager");
		LoginManager login = go.AddComponent<LoginManager>();
		login.nextScene = Main;
		login.emailField = Label("Email", go);
		login.businessField = Label("Business", go, "Choose your area");
		Text emailInput = Label("EmailInput", null);
		// The lambda captures the EmailInput label and passes its GameObject, not its text, to
		// VerifyEmail when Next is clicked.
		login.nextButton = Btn("Next", null, () => login.VerifyEmail(emailInput.gameObject));
		GameObject areas = Obj("Areas");
		PlayAudio sounds = areas.AddComponent<PlayAudio>();
		foreach (string area in new[] { "Retail", "Food", "Services" })
		{
			// choice is declared inside the loop, so each Choose button's lambda passes its own
			// area label (AreaRetail, AreaFood or AreaServices) to DefineBusiness before PlayNext
			// runs.
			GameObject choice = Label("Area" + area, areas, area).gameObject;
			Btn("Choose" + area, choice, () => login.DefineBusiness(choice), sounds.PlayNext);
		}
		// These popups are inactive roots, and each closes through its own OK button.
		login.wrongEmailPopUp = PopUp("WrongEmailPopUp", null, "This email is not valid");
		login.wrongPasswordPopUp = PopUp("WrongPasswordPopUp", null, "Wrong password");
		login.emptyBusinessPopUp = PopUp("EmptyBusinessPopUp", null, "Choose your area first");
		login.emailConfirmationPopUp = PopUp("EmailConfirmationPopUp", null, "Create an account with this email?");
		// Confirm sits beside the popup's OK button, so the popup offers either CreateUser or
		// closing.
		Btn("Confirm", login.emailConfirmationPopUp, login.CreateUser);
		login.requirePasswordPopUp = PopUp("RequirePasswordPopUp", null, "This account needs its password");
		Text password = Label("PasswordInput", login.requirePasswordPopUp);
		Btn("EnterPassword", login.requirePasswordPopUp, () => login.ExecuteLoginWithPassword(password.gameObject));
		login.noConnectionPopUp = PopUp("NoConnectionPopUp", null, "No connection");
		// The loading object starts hidden. The disclaimer starts shown until Accept calls
		// SetDisclaimerOff.
		login.loading = Obj("LoginLoading", null, false);
		login.disclaimer = Obj("Disclaimer");
		Label("DisclaimerText", login.disclaimer, "Your email is kept to hold your cards.");
		Btn("Accept", login.disclaimer, login.SetDisclaimerOff);

		GameObject help = Obj("Help", null, false);
		// GetComponent runs at click time, so the ActivateGameObject added on the next line is
		// found even though the button is built first.
		Btn("HelpButton", null, () => help.GetComponent<ActivateGameObject>().RevertState(help));
		help.AddComponent<ActivateGameObject>();
		PageManager pages = help.AddComponent<PageManager>();
		pages.items = new List<GameObject>();
		for (int i = 1; i <= 3; i++) pages.items.Add(Label("Page" + i, help, "Help page " + i).gameObject);
		// Page1 stays visible and pages 2 and 3 start hidden, so items[0] is the page shown first.
		pages.items[1].SetActive(false);
		pages.items[2].SetActive(false);
		pages.leftButton = Btn("PageLeft", help, pages.GoLeft);
		pages.rightButton = Btn("PageRight", help, pages.GoRight);
	}

	static void LoadingScene()
	{
		Obj("Canvas");
		LoadingScene loading = Add<LoadingScene>("Loading");
		loading.loadingPanels = new GameObject[3];
		// Three tips named Tip1 to Tip3 fill loadingPanels[0] to [2], and the next line hides all
		// of them.
		for (int i = 0; i < 3; i++) loading.loadingPanels[i] = Label("Tip" + (i + 1), loading.gameObject, "Loading tip " + (i + 1)).gameObject;
		foreach (GameObject panel in loading.loadingPanels) panel.SetActive(false);
	}

	static void MainScene()
	{
		Obj("Canvas");
		GameObject canvas2D = Obj("Canvas 2D");
		// Packs and tabs go under Canvas 2D with its CanvasGroup; the plain Canvas stays empty.
		canvas2D.AddComponent<CanvasGroup>();
		CardsDisplay display = Add<CardsDisplay>("CardsDisplay");
		display.panel = Obj("Packs", canvas2D);
		display.grid = Obj("PackGrid", display.panel).transform;
		// For each card row, Range(4, 12) yields cells 4 through 15. Cells starting with "Image:"
		// lose that six-character prefix, so "Image:acme_card1" becomes "acme_card1", and Sprites
		// drops repeats.
		display.images = Sprites(Stickers_GoogleFu.Instance.Rows.SelectMany(r => Enumerable.Range(4, 12).Select(i => r[i])).Where(c => c.StartsWith("Image:")).Select(c => c.Substring(6))).ToArray();
		// The tri-pack prefab is built first and handed to the pack prefab, which keeps it in
		// triPackPrefab.
		display.packPrefab = PackPrefab(TriPackPrefab());

		GameObject tabs = Obj("Tabs", canvas2D);
		PlayAudio sounds = tabs.AddComponent<PlayAudio>();
		display.allTabs = new List<Toggle>();
		foreach (string letters in new[] { "0", "ABCDEFGHIJKLM", "NOPQRSTUVWXYZ" })
		{
			// Tabs are named from their first and last letters, "TabA-M" and "TabN-Z". The "0"
			// list becomes TabBrasil; "0" is also the leading character of the "000pack" company
			// names in the card table.
			Toggle toggle = Add<Toggle>(letters == "0" ? "TabBrasil" : "Tab" + letters[0] + "-" + letters[letters.Length - 1], tabs);
			// The ternary assigns a BrasilTabButton to a CompanyTabButton variable, so the Brasil
			// tab gets the same display, letters and listeners as the others.
			CompanyTabButton tab = letters == "0" ? toggle.gameObject.AddComponent<BrasilTabButton>() : toggle.gameObject.AddComponent<CompanyTabButton>();
			tab.display = display;
			// Each character becomes its own one-letter string, so "ABCDEFGHIJKLM" gives 13
			// entries and "0" gives one.
			tab.includedLetters = letters.Select(c => c.ToString()).ToList();
			toggle.onValueChanged.AddListener(tab.OnClick);
			// Each toggle calls tab.OnClick and then the card-select sound.
			toggle.onValueChanged.AddListener(sounds.PlayCardSelect);
			display.allTabs.Add(toggle);
		}
		// The favorites tab gets its Toggle after the component, with no sound listener. It is
		// added last, so allTabs holds Brasil, A-M, N-Z and Favorites at indices 0 to 3.
		display.favoriteTab = Add<FavoriteTabButton>("TabFavorites", tabs);
		display.favoriteTab.display = display;
		Toggle favorites = display.favoriteTab.gameObject.AddComponent<Toggle>();
		favorites.onValueChanged.AddListener(display.favoriteTab.OnClick);
		display.allTabs.Add(favorites);

		SceneButton("ToAchievements", canvas2D, Achievements);
		SceneButton("ToAdmin", canvas2D, Admin);
		SceneButton("Reload", canvas2D, "");
	}

	static GameObject PackPrefab(GameObject triPack)
	{
		GameObject go = Obj("Pack");
		StickerPack pack = go.AddComponent<StickerPack>();
		pack.animator = go.AddComponent<Animator>();
		go.AddComponent<Button>().onClick.AddListener(pack.EnterPack);
		pack.triPackPrefab = triPack;
		// One logo and one background, each in an array of length one.
		pack.logos = new[] { Add<Image>("Logo", go) };
		pack.bgs = new[] { Add<Image>("Background", go) };
		// Six of each: index i holds Star(i + 1), a hidden GoldenStar(i + 1) and a shown Lock(i +
		// 1).
		pack.stars = new GameObject[6];
		pack.goldenStars = new GameObject[6];
		pack.locks = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			pack.stars[i] = Obj("Star" + (i + 1), go);
			pack.goldenStars[i] = Obj("GoldenStar" + (i + 1), go, false);
			pack.locks[i] = Obj("Lock" + (i + 1), go);
		}
		return Prefab(go);
	}

	static GameObject TriPackPrefab()
	{
		GameObject go = Obj("TriPack");
		StickerTriPack triPack = go.AddComponent<StickerTriPack>();
		triPack.animator = go.AddComponent<Animator>();
		GameObject scroll = Obj("Scroll", go);
		triPack.snap = scroll.AddComponent<ScrollSnapElements>();
		triPack.grid = Obj("Cards", scroll).transform;
		// The snapper and the tri-pack share one content, the Cards transform under Scroll.
		triPack.snap.content = triPack.grid;
		// Index i holds the prefab of card type i + 1, so stickerPrefabs[0] is Card1. Type 0 is
		// kept apart as lockedPrefab.
		triPack.stickerPrefabs = Enumerable.Range(1, 6).Select(CardPrefab).ToArray();
		triPack.lockedPrefab = CardPrefab(0);
		Btn("Back", go, triPack.DestroyThis);
		return Prefab(go);
	}

	/// <summary>
	/// A card of the given type: its name, picture and words; type 0 is the locked placeholder,
	/// which shows its company's logo.
	/// </summary>
	static GameObject CardPrefab(int cardType)
	{
		// Names are "Locked" for type 0 and "Card1" to "Card6" otherwise.
		GameObject go = Obj(cardType == 0 ? "Locked" : "Card" + cardType);
		StickerItem item = go.AddComponent<StickerItem>();
		item.cardType = cardType;
		item.background = go.AddComponent<Image>();
		// The locked card's info is just its Logo; other cards hold Name, Picture and Words at
		// indices 0 to 2.
		item.info = cardType == 0
			? new[] { Add<Image>("Logo", go).gameObject }
			: new[] { Label("Name", go).gameObject, Add<Image>("Picture", go).gameObject, Label("Words", go).gameObject };
		item.star = Btn("Star", go, item.SetAsFavorite).gameObject;
		item.starGolden = Btn("GoldenStar", go, item.SetAsFavorite).gameObject;
		// Both stars call SetAsFavorite. The plain star shows on every type but 0, and the golden
		// star starts hidden on all.
		item.star.SetActive(cardType != 0);
		item.starGolden.SetActive(false);
		return Prefab(go);
	}

	static void AchievementsScene()
	{
		Obj("Canvas");
		GameObject go = Obj("Achievements Screen");
		AchievementsScreen screen = go.AddComponent<AchievementsScreen>();
		screen.listItem = AchievementItem("Achievement");
		// The Button is added to the returned list item and wired to the AchievementDisplay
		// already on it, so every copy responds through OnClick.
		screen.listItem.AddComponent<Button>().onClick.AddListener(screen.listItem.GetComponent<AchievementDisplay>().OnClick);
		screen.grid = Obj("Grid", go).transform;
		screen.favorite = Add<Image>("Favorite", go);
		screen.cuponsLabel = Label("Cupons", go);
		screen.levelLabel = Label("Level", go);
		screen.achievementsLabel = Label("Count", go);
		screen.emailLabel = Label("Email", go);
		screen.areaLabel = Label("Area", go);
		SceneButton("Back", go, Main);
	}

	static void AdminScene()
	{
		Obj("Canvas");
		GameObject go = Obj("AdminScreen");
		AdminScreen admin = go.AddComponent<AdminScreen>();
		// Unlike the login scene, these popups are children of AdminScreen. cardsUnlocked is
		// shared with UnlockCards below.
		admin.noConnectionPopUp = PopUp("NoConnectionPopUp", go, "No connection");
		admin.cardsUnlocked = PopUp("CardsUnlocked", go, "Cards unlocked");
		Btn("Menu", go, admin.LoadMenu);

		GameObject users = Obj("Users", go);
		// The user list repeats the company search pattern: a 0.5 s delayed filter, items from
		// ListItem with UserListItem added, and "SelectUser" aimed at the AdminScreen object.
		admin.scrollGroup = users.AddComponent<CanvasGroup>();
		admin.searcher = users.AddComponent<SearchList>();
		admin.searcher.searchField = Label("UserSearchField", users);
		admin.searcher.searchField.gameObject.AddComponent<InputField>().onValueChanged.AddListener(() => admin.searcher.FilterWithDelay(0.5f));
		admin.searcher.content = Obj("UserList", users).transform;
		GameObject userItem = ListItem("User");
		userItem.AddComponent<UserListItem>();
		admin.searcher.itemPrefab = userItem;
		admin.searcher.target = go;
		admin.searcher.targetMessage = "SelectUser";
		admin.unlockAllCardsButton = Btn("UnlockAll", go, admin.UnlockAll).gameObject;

		// Each of the three actions is stored both as a Button and as its GameObject, with a name
		// label inside. All three start non-interactable, and UnlockCard and EnableStaff get their
		// listeners later, once their targets exist.
		GameObject selected = admin.selectUserPopUp = PopUp("SelectUserPopUp", go);
		admin.selectUserNameLabel = Label("SelectedUser", selected);
		admin.unlockAllCards = Btn("UnlockAllForOne", selected, admin.UnlockAllForOne);
		admin.unlockAllCardsNameLabel = Label("UnlockAllForOneName", admin.unlockAllCards.gameObject);
		admin.unlockAllCardsForOneButton = admin.unlockAllCards.gameObject;
		admin.unlockCard = Btn("UnlockCard", selected);
		admin.unlockCardNameLabel = Label("UnlockCardName", admin.unlockCard.gameObject);
		admin.unlockSpecificCardsButton = admin.unlockCard.gameObject;
		admin.enableStaff = Btn("EnableStaff", selected);
		admin.enableStaffNameLabel = Label("EnableStaffName", admin.enableStaff.gameObject);
		admin.turnIntoStaffButton = admin.enableStaff.gameObject;
		foreach (Button button in new[] { admin.unlockAllCards, admin.unlockCard, admin.enableStaff }) button.interactable = false;

		UnlockCards unlocker = Add<UnlockCards>("UnlockCards", go);
		unlocker.admin = admin;
		unlocker.cardsUnlocked = admin.cardsUnlocked;
		unlocker.grid = Obj("CardRows", unlocker.gameObject).transform;
		// Rows are laid out in 600 by 100 cells with 10 between them vertically, so each row
		// starts 110 below the last.
		GridLayoutGroup layout = unlocker.grid.gameObject.AddComponent<GridLayoutGroup>();
		layout.cellSize = new Vector2(600, 100);
		layout.spacing = new Vector2(0, 10);
		admin.brasilLabel = Label("BrasilName", unlocker.gameObject);
		unlocker.unlockCardsButton = Btn("GiveCards", unlocker.gameObject, unlocker.GiveStickers);
		// GiveCards starts disabled. Rows come from the CardRow prefab, whose two card buttons are
		// stored by their Image, not their Button.
		unlocker.unlockCardsButton.interactable = false;
		GameObject row = Obj("CardRow");
		StickerAdminButton rowButton = row.AddComponent<StickerAdminButton>();
		rowButton.companyName = Label("Company", row);
		rowButton.firstButton = Btn("FirstCard", row, rowButton.UnlockFirstSticker).gameObject.AddComponent<Image>();
		rowButton.secondButton = Btn("SecondCard", row, rowButton.UnlockSecondSticker).gameObject.AddComponent<Image>();
		unlocker.stickerPrefab = Prefab(row);
		// Added here rather than when the button was made, because the unlocker did not exist yet.
		admin.unlockCard.onClick.AddListener(unlocker.PrepareStickers);

		// The role panel starts inactive and EnableStaff only shows it. defaultColor is white and
		// chosenColor pure green.
		TurnAdminButton staff = Add<TurnAdminButton>("TurnAdmin", go, false);
		admin.enableStaff.onClick.AddListener(() => staff.gameObject.SetActive(true));
		staff.admin = admin;
		staff.defaultColor = Color.white;
		staff.chosenColor = new Color(0, 1, 0);
		staff.promoterImage = Btn("Promoter", staff.gameObject, staff.SelectPromoter).gameObject.AddComponent<Image>();
		staff.companyImage = Btn("Company", staff.gameObject, staff.SelectCompany).gameObject.AddComponent<Image>();
		staff.adminImage = Btn("Admin", staff.gameObject, staff.SelectAdmin).gameObject.AddComponent<Image>();
		Btn("ConfirmRole", staff.gameObject, staff.ConfirmNewAdmin);
		// The confirm popup is inactive inside the role panel and holds the name and password
		// labels; Yes calls TurnIntoStaff.
		GameObject confirm = PopUp("StaffConfirmPopUp", staff.gameObject, "Change the role of this account?");
		admin.staffConfirmLabel = Label("StaffConfirmName", confirm);
		staff.confirmPasswordField = Label("ConfirmPasswordField", confirm);
		admin.confirmPasswordLabel = Label("ConfirmPasswordName", confirm);
		Btn("Yes", confirm, staff.TurnIntoStaff);

		staff.passwordPopUp = PopUp("PasswordPopUp", staff.gameObject, "Password of the new role");
		admin.enterPasswordLabel = Label("EnterPasswordName", staff.passwordPopUp);
		staff.passwordField = Label("PasswordField", staff.passwordPopUp);
		// Both password fields call the same CheckPassword on every change, and each confirm
		// button starts disabled.
		staff.passwordField.gameObject.AddComponent<InputField>().onValueChanged.AddListener(staff.CheckPassword);
		// Runs ConfirmPassword, then shows the confirm popup.
		staff.enterConfirmPassword = Btn("EnterConfirmPassword", staff.passwordPopUp, staff.ConfirmPassword, () => confirm.SetActive(true));
		staff.enterConfirmPassword.interactable = false;

		staff.companyPasswordPopUp = PopUp("CompanyPasswordPopUp", staff.gameObject, "Company and password of the new account");
		admin.companyEnterPasswordLabel = Label("CompanyEnterPasswordName", staff.companyPasswordPopUp);
		staff.companyPasswordField = Label("CompanyPasswordField", staff.companyPasswordPopUp);
		staff.companyPasswordField.gameObject.AddComponent<InputField>().onValueChanged.AddListener(staff.CheckPassword);
		staff.companyEnterConfimPassword = Btn("CompanyEnterConfirmPassword", staff.companyPasswordPopUp, staff.ConfirmPassword, () => confirm.SetActive(true));
		staff.companyEnterConfimPassword.interactable = false;
		// Company buttons go under Companies in this popup. They are made from the CompanyButton
		// prefab, which carries an Image, a Name label and a Button calling OnClick.
		staff.companyGrid = Obj("Companies", staff.companyPasswordPopUp).transform;
		GameObject company = Obj("CompanyButton");
		CompanyAdminButton companyButton = company.AddComponent<CompanyAdminButton>();
		companyButton.image = company.AddComponent<Image>();
		companyButton.companyName = Label("Name", company);
		company.AddComponent<Button>().onClick.AddListener(companyButton.OnClick);
		staff.companyPrefabs = Prefab(company);

		staff.newAdminPopUp = PopUp("NewAdminPopUp", staff.gameObject, "The account's new role:");
		staff.accessTypeLabel = Label("AccessType", staff.newAdminPopUp);
		admin.newAdminLabel = Label("NewAdminName", staff.newAdminPopUp);
	}

	static void BackEndScene()
	{
		Obj("Canvas");
		GameObject go = Obj("BackEndDisplay");
		BackEndDisplayManager display = go.AddComponent<BackEndDisplayManager>();
		display.manager = go.AddComponent<BackEndManager>();
		display.successColor = new Color(0, 1, 0);
		display.failureColor = new Color(1, 0, 0);
		// Each popup gets one UILabel per name passed. For example, userPopUp has ID, email,
		// password, accessType and cupons, and stickerPopUp and stickersPopUp share the same three
		// names.
		display.booleanPopUp = LabelPopUp("BooleanPopUp", go, "result");
		display.userPopUp = LabelPopUp("UserPopUp", go, "ID", "email", "password", "accessType", "cupons");
		display.stickerPopUp = LabelPopUp("StickerPopUp", go, "ID", "cardType", "companyID");
		display.stickersPopUp = LabelPopUp("StickersPopUp", go, "ID", "cardType", "companyID");
		display.usersPopUp = LabelPopUp("UsersPopUp", go, "ID", "email", "password", "accessType", "cupons");
		display.achievementPopUp = LabelPopUp("AchievementPopUp", go, "ID", "userID", "achievementID", "completePercentage", "receivedPrize");
		display.requirePasswordPopUp = PopUp("RequirePasswordPopUp", go, "Password required");
	}

	static GameObject LabelPopUp(string name, GameObject parent, params string[] labels)
	{
		GameObject popUp = PopUp(name, parent);
		// The labels come after Message and OK; with no names the result is a plain popup.
		foreach (string label in labels) Add<UILabel>(label, popUp);
		return popUp;
	}
}
