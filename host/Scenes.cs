// The game's five scenes, built in code as the engine would load them: objects, components, the values an
// inspector would set, prefabs, and buttons wired to the methods the scenes wire. Art is blank and named.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code by creating objects, adding components and assigning their fields.
/// Each builder only creates and wires things; the components themselves act once the engine runs
/// frames.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Start calls this before Engine.LoadLevel("Splash"), so each scene name must be
	/// registered before any load asks for it. The string here is the name a load passes, and the
	/// method beside it is what fills the scene.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("Store", Store);
		Engine.RegisterScene("Inventory", Inventory);
		Engine.RegisterScene("Game", Game);
	}

	/// <summary>
	/// Splash has no buttons, which is why it is the only builder that does not call SoundManager
	/// first.
	/// </summary>
	static void Splash()
	{
		Obj("SplashScreen", null).AddComponent<SplashScreen>();
		Label("Title", null, "Zombies are coming...");
	}

	/// <summary>
	/// Each Btn here passes a method of a component added just before it, so that component must
	/// exist before its button is built.
	/// </summary>
	static void MainMenu()
	{
		SoundManager();
		GameObject menu = Obj("Menu", null);
		MainMenuController controller = menu.AddComponent<MainMenuController>();
		ResetData reset = menu.AddComponent<ResetData>();
		Btn("Play", null, "Play", controller.LoadGame);
		Btn("Store", null, "Store", controller.LoadStore);
		Btn("Inventory", null, "Inventory", controller.LoadInventory);
		Btn("ResetData", null, "Reset data", reset.ResetDataPlayer);
		// The sound button gets an empty label and no listener. The MuteOrUnmuteSound on the same
		// object is given the button and both sprites to swap between.
		Button sound = Btn("Sound", null, "");
		MuteOrUnmuteSound mute = sound.gameObject.AddComponent<MuteOrUnmuteSound>();
		mute.myButton = sound;
		mute.soundButton = Art("sound");
		mute.muteButton = Art("mute");

		// The 2-unit box collider makes Show list the cube as an object with its position.
		GameObject cube = Obj("Cube", null);
		cube.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		TurnCube turn = cube.AddComponent<TurnCube>();
		turn.pivotPoints = new Transform[4];
		// Pivot i gets x = 1 when i < 2 and z = 1 when i is 0 or 3. That gives Pivot0 (1,0,1),
		// Pivot1 (1,0,-1), Pivot2 (-1,0,-1) and Pivot3 (-1,0,1): the corners of a 2-by-2 square,
		// taken in order around it.
		for (int i = 0; i < 4; i++)
			turn.pivotPoints[i] = Point("Pivot" + i, null, new Vector3(i < 2 ? 1 : -1, 0, i == 0 || i == 3 ? 1 : -1));
	}

	/// <summary>
	/// The shared dialogs come first, then the IAP and currency components. The debug button, the
	/// shop, the pack rows and restore take those as references, so they must exist before them.
	/// </summary>
	static void Store()
	{
		SoundManager();
		YesNo();
		PurchaseError();
		IAPController iap = Iap();
		StoreCurrencyController currency = Currency();
		Btn("DebugCurrency", null, "+1000", currency.AddDebugCurrency);
		// Weapons() makes a fresh set for this scene. Indices 0–3 are the guns that get weapon
		// rows; index 4 is the grenade, which goes to the Other tab.
		Weapon[] weapons = Weapons();

		// The tab buttons call ShopController's Activate methods. Each tab panel and its
		// ScrollRect are stored on the shop.
		ShopController shop = Obj("Shop", null).AddComponent<ShopController>();
		shop.storeCurrencyController = currency;
		shop.activeButtonTabColor = Color.white;
		shop.notActiveButtonTabColor = new Color(0.5f, 0.5f, 0.5f);
		shop.headerText = Label("Header", null, "");
		shop.scrollbar = Obj("Scrollbar", null).AddComponent<Scrollbar>();
		shop.weaponTabButton = Btn("WeaponsTab", null, "Weapons", shop.ActivateWeaponTab);
		shop.perkTabButton = Btn("PerksTab", null, "Perks", shop.ActivatePerkTab);
		shop.IAPButton = Btn("SkullsTab", null, "Skulls", shop.ActivateIAPTab);
		shop.otherWeaponButton = Btn("OtherTab", null, "Other", shop.ActivateOtherWeaponTab);
		Btn("Back", null, "Back", shop.LoadMainMenu);
		// Tab returns the panel's transform and passes its ScrollRect back through out, so one
		// call sets both fields.
		shop.weaponTab = Tab("WeaponsPanel", out shop.weaponScroll);
		shop.perkTab = Tab("PerksPanel", out shop.perkScroll);
		shop.IAPTab = Tab("SkullsPanel", out shop.IAPScroll);
		shop.otherWeaponTab = Tab("OtherPanel", out shop.otherScroll);
		// The warning is given its text and OK button as children and only then deactivated, so
		// they are built under it and start hidden along with it.
		shop.equipWarning = Picture("EquipWarning", null, "equipwarning");
		shop.equipWarning.gameObject.AddComponent<Animator>();
		Label("EquipWarningText", shop.equipWarning.transform, "Equip your new weapons in the inventory.");
		Btn("EquipWarningOK", shop.equipWarning.transform, "OK", shop.RemoveEquipWarning);
		shop.equipWarning.gameObject.SetActive(false);

		// There is one row per gun, named from its type: for example "PistolRow" with
		// "PistolName", "PistolDescription", "PistolPreview" and "PistolSpecs". Previews have no
		// sprite, so Show skips them until one is set.
		for (int i = 0; i < 4; i++) {
			Weapon w = weapons[i];
			string n = w.weaponType.ToString();
			ShopWeaponPanelController row = Obj(n + "Row", shop.weaponTab).AddComponent<ShopWeaponPanelController>();
			row.weapon = w;
			row.shopController = shop;
			row.weaponName = Label(n + "Name", row.transform, "");
			row.descriptionText = Label(n + "Description", row.transform, "");
			row.previewImage = Picture(n + "Preview", row.transform, null);
			// The Specs button gets no listener here.
			row.openWeaponTreeButton = Btn(n + "Specs", row.transform, "Specs");
		}

		// The tree holds two items. Each item has an Animator and fills index i of all five
		// arrays, so index i across the arrays always describes item i. Two slots match the two
		// levels each gun in Weapons() has.
		Weapon_Tree tree = Obj("WeaponTree", null).AddComponent<Weapon_Tree>();
		tree.panelObject = Obj("TreePanel", tree.transform);
		tree.scrollAbleObject = Obj("TreeItems", tree.panelObject.transform);
		// transparantColor is white at 0.3 alpha, beside a fully opaque normalColor.
		tree.transparantColor = new Color(1, 1, 1, 0.3f);
		tree.normalColor = Color.white;
		tree.weaponNames = new Text[2];
		tree.weaponText = new Text[2];
		tree.priceText = new Text[2];
		tree.weaponImages = new Image[2];
		tree.ownedImages = new Image[2];
		for (int i = 0; i < 2; i++) {
			Transform item = Obj("TreeItem" + i, tree.scrollAbleObject.transform).transform;
			item.gameObject.AddComponent<Animator>();
			tree.weaponNames[i] = Label("TreeName" + i, item, "");
			tree.weaponText[i] = Label("TreeText" + i, item, "");
			tree.priceText[i] = Label("TreePrice" + i, item, "");
			tree.weaponImages[i] = Picture("TreeImage" + i, item, null);
			tree.ownedImages[i] = Picture("TreeOwned" + i, item, "owned");
		}
		// Buy, Upgrade and Close sit on the panel rather than among the scrolled items, and they
		// get no listener here.
		tree.buyButton = Btn("TreeBuy", tree.panelObject.transform, "Buy");
		tree.upgradeButton = Btn("TreeUpgrade", tree.panelObject.transform, "Upgrade");
		tree.closeButton = Btn("TreeClose", tree.panelObject.transform, "Close");

		// The popup reaches the shop through shopController. GetSkulls and Close call the popup's
		// own methods.
		Warning_PopUp warning = Obj("Warning", null).AddComponent<Warning_PopUp>();
		warning.shopController = shop;
		warning.panelObject = Obj("WarningPanel", warning.transform);
		warning.panelObject.AddComponent<Animator>();
		warning.image = warning.panelObject.AddComponent<Image>();
		Label("WarningText", warning.panelObject.transform, "You don't have enough skulls!");
		Btn("GetSkulls", warning.panelObject.transform, "Get skulls", warning.OpenIAP);
		Btn("CloseWarning", warning.panelObject.transform, "Close", warning.Close);

		// Index i pairs perkNames[i], perkValues[i] and (PerkType)i, so the arrays must keep the
		// same order. Armor gets (PerkType)0 and slider value 5, Speed gets 1 and 6, and Reload
		// gets 2 and 4.
		string[] perkNames = { "Armor", "Speed", "Reload" };
		int[] perkValues = { 5, 6, 4 };
		for (int i = 0; i < 3; i++) {
			string n = perkNames[i];
			GameObject rowObject = Obj(n + "Row", shop.perkTab);
			Perk perk = rowObject.AddComponent<Perk>();
			perk.perkType = (PerkType)i;
			perk.perkName = n;
			perk.valueIncreasedPerRank = 0.1f;
			// maxPerkValue 4 matches the four bar images built below; pricePerk holds five prices.
			perk.maxPerkValue = 4;
			perk.pricePerk = new int[] { 10, 20, 40, 80, 0 };
			ShopPerkPanelController row = rowObject.AddComponent<ShopPerkPanelController>();
			row.perk = perk;
			row.nameText = Label(n + "Name", row.transform, "");
			row.priceText = Label(n + "Price", row.transform, "");
			row.skullImage = Picture(n + "Skull", row.transform, "skull");
			row.upgradeButton = Btn(n + "Upgrade", row.transform, "Upgrade");
			row.barImages = new Image[4];
			// Bar names count from 1 ("ArmorBar1" to "ArmorBar4") while the array index runs 0–3.
			for (int b = 0; b < 4; b++) row.barImages[b] = Picture(n + "Bar" + (b + 1), row.transform, "bar");
			// The slider object carries both a Slider and its controller, which gets perkValue and
			// a maxValue of 10.
			GameObject slider = Obj(n + "Slider", row.transform);
			slider.AddComponent<Slider>();
			PerkSliderController sliderController = slider.AddComponent<PerkSliderController>();
			sliderController.perkValue = perkValues[i];
			sliderController.maxValue = 10;
		}

		// Each pack's index is cast to SkullPackageSize, so 20 skulls is package 0 and 600 is
		// package 4. The Game scene's IAP popup repeats this array and cast, so the two must
		// change together.
		int[] packs = { 20, 50, 125, 250, 600 };
		for (int i = 0; i < packs.Length; i++) {
			StoreIAPPanelController row = Obj("Pack" + packs[i], shop.IAPTab).AddComponent<StoreIAPPanelController>();
			row.iapController = iap;
			row.skullAmount = packs[i];
			row.skullPackageSize = (IAPController.SkullPackageSize)i;
			row.skullAmountText = Label("Pack" + packs[i] + "Amount", row.transform, "");
			row.buyButton = Btn("Buy" + packs[i], row.transform, "Buy");
		}
		// RestoreTransactions sits on the button's own object and is handed that button and the
		// scene's IAPController.
		Button restoreButton = Btn("Restore", shop.IAPTab, "Restore purchases");
		RestoreTransactions restore = restoreButton.gameObject.AddComponent<RestoreTransactions>();
		restore.restoreButton = restoreButton;
		restore.iapController = iap;

		// The grenade, weapons[4], is the only weapon in the Other tab.
		OtherWeaponPanelController other = Obj("GrenadeRow", shop.otherWeaponTab).AddComponent<OtherWeaponPanelController>();
		other.weapon = weapons[4];
		other.nameText = Label("GrenadeName", other.transform, "");
		other.descriptionText = Label("GrenadeDescription", other.transform, "");
		other.priceText = Label("GrenadePrice", other.transform, "");
		other.amountText = Label("GrenadeAmount", other.transform, "");
		other.previewImage = Picture("GrenadePreview", other.transform, null);
		other.buyButton = Btn("BuyGrenade", other.transform, "Buy");
	}

	/// <summary>
	/// The scene gets its own weapon set, four item panels for the guns (indices 0–3) and two
	/// backpack images. The grenade is in inventory.weapons but gets no panel.
	/// </summary>
	static void Inventory()
	{
		SoundManager();
		Weapon[] weapons = Weapons();
		InventoryController inventory = Obj("Inventory", null).AddComponent<InventoryController>();
		inventory.weapons = weapons;
		inventory.backpackSprite = Art("backpack");
		inventory.backpacks = new Image[] { Picture("Backpack1", null, "backpack"), Picture("Backpack2", null, "backpack") };
		inventory.items = new InventoryItemPanelController[4];
		// items[i] is the panel for weapons[i]; for example, items[0] is "PistolItem", built under
		// the Inventory object.
		for (int i = 0; i < 4; i++) {
			string n = weapons[i].weaponType.ToString();
			InventoryItemPanelController item = Obj(n + "Item", inventory.transform).AddComponent<InventoryItemPanelController>();
			item.weapon = weapons[i];
			item.nameText = Label(n + "Name", item.transform, "");
			item.imagePreview = Picture(n + "Preview", item.transform, null);
			item.equipButton = Btn(n + "Equip", item.transform, "equip");
			item.buyButton = Btn(n + "Buy", item.transform, "Buy");
			item.equipColor = Color.green;
			item.unequipColor = Color.red;
			inventory.items[i] = item;
		}
		Btn("Back", null, "Back", inventory.LoadMainMenu);
		Btn("Play", null, "Play", inventory.LoadGame);
	}

	/// <summary>
	/// Order matters wherever a later component takes an earlier one as a field or a button
	/// listener. This applies to the HUD buttons, StartWave and the grenade button.
	/// </summary>
	static void Game()
	{
		SoundManager();
		YesNo();
		WarningPurchaseError purchaseError = PurchaseError();
		IAPController iap = Iap();
		Currency();
		Weapon[] weapons = Weapons();

		// The player comes first, so its health is set before the shops read it.
		GameObject player = Obj("Player", null);
		player.tag = "Player";
		player.layer = 15;
		player.AddComponent<CharacterController>();
		player.AddComponent<Animator>();
		// A reach of 0 gives WalkDust a start speed of 0 and a lifetime of 0.
		Particles("WalkDust", player.transform, 0);
		Movement movement = player.AddComponent<Movement>();
		PlayerController playerController = player.AddComponent<PlayerController>();
		playerController.maxHealth = playerController.health = 3;
		// Shoot turns its shots by 180° from its own forward, so it sits on a gun that faces the player's back.
		GameObject gun = Obj("Gun", player.transform);
		gun.transform.localRotation = Quaternion.Euler(0, 180, 0);
		gun.AddComponent<AudioSource>();
		Shoot shoot = gun.AddComponent<Shoot>();
		// All five weapons move from WeaponList to the player's "Weapons" child. Movement receives
		// that child's transform as weapon, and WeaponController, Movement and Shoot all get
		// references to each other.
		WeaponController weaponController = player.AddComponent<WeaponController>();
		Transform hand = Obj("Weapons", player.transform).transform;
		foreach (Weapon w in weapons) w.transform.parent = hand;
		weaponController.weapons = weapons;
		weaponController.shoot = shoot;
		movement.shoot = shoot;
		movement.weapon = hand;
		shoot.weaponController = weaponController;
		// The pistol, weapons[0], is the weapon Shoot starts with.
		shoot.weapon = weapons[0];
		shoot.shootSpeed = 1500;
		// These points are local to the player, not the gun. The main one is at (0,1,1), and the
		// two others sit 0.3 to either side at the same height and depth.
		shoot.bulletSpawnPos = Point("BulletSpawn", player.transform, new Vector3(0, 1, 1));
		shoot.subSpawnpos1 = Point("SubSpawn1", player.transform, new Vector3(-0.3f, 1, 1));
		shoot.subSpawnpos2 = Point("SubSpawn2", player.transform, new Vector3(0.3f, 1, 1));
		// Reaches of 10 and 12 are the only nonzero ones in this file, so these are the only
		// systems with a lifetime of 1 and a start speed above 0.
		shoot.flameTrowerPS = Particles("Flames", player.transform, 10);
		shoot.flameTrowerPS2 = Particles("Flames2", player.transform, 12);

		// The bullet is a prefab with a 0.3-radius trigger sphere, no gravity and a trail. It is
		// also set inactive, and Shoot keeps its transform as bulletPrefabs.
		GameObject bullet = Prefab("Bullet");
		bullet.layer = 8;
		bullet.AddComponent<Rigidbody>().useGravity = false;
		SphereCollider bulletCollider = bullet.AddComponent<SphereCollider>();
		bulletCollider.isTrigger = true;
		bulletCollider.radius = 0.3f;
		bullet.AddComponent<TrailRenderer>();
		bullet.AddComponent<Bullet>();
		bullet.SetActive(false);
		shoot.bulletPrefabs = bullet.transform;

		// Both backs are built before either stick because each stick takes both. The aim stick is
		// created before the movement stick.
		GUITexture movementBack = StickBack("MovementStickBack"), aimBack = StickBack("AimStickBack");
		shoot.joystick = Stick("AimStick", JoystickFunction.Direction, movement, movementBack, aimBack);
		movement.joystick = Stick("MovementStick", JoystickFunction.Movement, movement, movementBack, aimBack);

		// The camera is placed 20 units above the origin, turned 90° about x and 180° about y,
		// with orthographic size 10.
		GameObject cameraObject = Obj("MainCamera", null);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 20, 0);
		cameraObject.transform.rotation = Quaternion.Euler(90, 180, 0);
		cameraObject.AddComponent<Camera>().orthographicSize = 10;
		cameraObject.AddComponent<CameraMovement>();

		// The HUD
		GameObject hud = Obj("HUD", null);
		// GUIController and GUIIngame share the HUD object, and gui reaches the in-game texts
		// through guiIngame.
		GUIController gui = hud.AddComponent<GUIController>();
		GUIIngame guiIngame = hud.AddComponent<GUIIngame>();
		gui.guiIngame = guiIngame;
		guiIngame.healthText = Label("Health", hud.transform, "");
		guiIngame.scoreText = Label("Skulls", hud.transform, "");
		guiIngame.bulletText = Label("Bullets", hud.transform, "");
		guiIngame.grenadeAmount = Label("Grenades", hud.transform, "");
		guiIngame.reloadingText = Label("Reloading", hud.transform, "Reloading...");
		guiIngame.tempPerkText = Label("PickupMessage", hud.transform, "");
		gui.hurtImage = Picture("HurtFlash", hud.transform, "hurt");
		// Reload, Jump and SwitchWeapon bind straight to existing methods. The Grenade button is
		// kept so it can get its listener once the GrenadeController exists further down.
		Btn("Reload", hud.transform, "Reload", shoot.ReloadWeapon);
		Btn("Jump", hud.transform, "Jump", movement.Jump);
		Btn("SwitchWeapon", hud.transform, "Switch", weaponController.SwitchWeapon);
		Button grenadeButton = Btn("Grenade", hud.transform, "Grenade");
		// The wave and game-over panels are transforms under the HUD. StartWave gets
		// GameController.StartWave as its listener after the controller exists.
		gui.wavePanel = Obj("WavePanel", hud.transform).transform;
		gui.waveText = Label("WaveText", gui.wavePanel, "");
		gui.startWaveButton = Btn("StartWave", gui.wavePanel, "Start wave");
		gui.gameOverPanel = Obj("GameOverPanel", hud.transform).transform;
		gui.gameOverText = Label("GameOverText", gui.gameOverPanel, "");
		Btn("MainMenu", gui.gameOverPanel, "Main menu", gui.LoadMainMenu);

		// The loading screen carries its own Camera besides MainCamera.
		LoadingScreen loading = Obj("LoadingScreen", null).AddComponent<LoadingScreen>();
		loading.camera = loading.gameObject.AddComponent<Camera>();
		loading.loadingText = Label("LoadingText", loading.transform, "Loading...");

		// The spawner aims at the player's transform and has two zombie prefabs: normal at speed
		// 3.5 and fat at 2.5.
		SpawnController spawner = Obj("SpawnController", null).AddComponent<SpawnController>();
		spawner.targetPos = player.transform;
		spawner.zombiePrefabs = new Transform[] { Zombie("Zombie", 3.5f, ZombieStats.ZombieType.Normal), Zombie("FatZombie", 2.5f, ZombieStats.ZombieType.Fat) };
		spawner.spawnPositions = new Transform[4];
		// SpawnPoint i gets x = 25 for even i and z = 25 when i < 2. That gives SpawnPoint1
		// (25,0,25), SpawnPoint2 (-25,0,25), SpawnPoint3 (25,0,-25) and SpawnPoint4 (-25,0,-25):
		// the corners of a 50-by-50 square around the origin.
		for (int i = 0; i < 4; i++)
			spawner.spawnPositions[i] = Point("SpawnPoint" + (i + 1), null, new Vector3(i % 2 == 0 ? 25 : -25, 0, i < 2 ? 25 : -25));

		GameController game = Obj("GameController", null).AddComponent<GameController>();
		game.playerController = playerController;
		game.gui = gui;
		game.spawnController = spawner;
		game.shoot = shoot;
		game.loadingScreen = loading;
		gui.startWaveButton.onClick.AddListener(game.StartWave);

		// drops[i] is built for dropTypes[i], and each prefab is named from the enum name, such as
		// "SkullDrop" or "FullAmmoDrop". Every drop gets all three pins.
		Droptable droptable = Obj("Droptable", null).AddComponent<Droptable>();
		Transform skullPin = Pin("SkullPin"), ammoPin = Pin("AmmoPin"), instaPin = Pin("InstaPin");
		droptable.drops = new Transform[3];
		DropType[] dropTypes = { DropType.Skull, DropType.InstantKill, DropType.FullAmmo };
		for (int i = 0; i < 3; i++) {
			GameObject drop = Prefab(dropTypes[i] + "Drop");
			drop.AddComponent<BoxCollider>().isTrigger = true;
			drop.AddComponent<Renderer>();
			drop.AddComponent<AudioSource>();
			SkullController skull = drop.AddComponent<SkullController>();
			skull.dropType = dropTypes[i];
			skull.skullPin = skullPin;
			skull.ammoPin = ammoPin;
			skull.instaPin = instaPin;
			droptable.drops[i] = drop.transform;
		}

		// The grenade hand is a child of the player, with its spawn point one unit up and a
		// projector for the light.
		GrenadeController grenades = Obj("GrenadeHand", player.transform).AddComponent<GrenadeController>();
		grenades.spawnTran = Point("GrenadeSpawn", grenades.transform, new Vector3(0, 1, 0));
		grenades.lightProjector = Obj("GrenadeLight", grenades.transform).AddComponent<Projector>();
		// The throw area is a trigger box 30 wide, 0.1 high and 20 deep, tagged "GrenadeArea" and
		// parented to the player so it moves with it.
		GameObject throwArea = Obj("ThrowArea", player.transform);
		throwArea.tag = "GrenadeArea";
		BoxCollider throwCollider = throwArea.AddComponent<BoxCollider>();
		throwCollider.isTrigger = true;
		throwCollider.size = new Vector3(30, 0.1f, 20);
		grenades.trowableArea = throwArea.transform;
		GameObject grenade = Prefab("DistractionGrenade");
		grenade.layer = 16;
		grenade.AddComponent<Rigidbody>();
		grenade.AddComponent<Grenade>();
		grenades.grenadePrefab = grenade.transform;
		grenadeButton.onClick.AddListener(grenades.EnableGrenadeControl);

		// Barrel() adds the same tag, collider, sound and effects to the prefab and to both placed
		// barrels. It returns the object so each can be positioned: Barrel1 at (6,0,6) and Barrel2
		// three units along x.
		BarrelController barrels = Obj("BarrelController", null).AddComponent<BarrelController>();
		barrels.barrelPrefab = Barrel(Prefab("Barrel"), barrels).transform;
		Barrel(Obj("Barrel1", null), barrels).transform.position = new Vector3(6, 0, 6);
		Barrel(Obj("Barrel2", null), barrels).transform.position = new Vector3(9, 0, 6);

		// The shops
		ShopTrigger("AmmoShopTrigger", StoreActivation.ShopType.Ammo, new Vector3(10, 0, -6));
		// The two shop triggers mirror each other across x = 0: ammo at (10,0,-6) and health at
		// (-10,0,-6).
		ShopTrigger("HealthShopTrigger", StoreActivation.ShopType.Health, new Vector3(-10, 0, -6));

		// Ui gives the ammo shop RectTransforms for its fields. The panel is deactivated only
		// after its children are built under it.
		IngameShop ammoShop = Obj("AmmoShop", null).AddComponent<IngameShop>();
		ammoShop.shopObject = Ui("AmmoShopPanel", ammoShop.transform);
		ammoShop.videoBack = Ui("AmmoVideoBack", ammoShop.shopObject);
		ammoShop.buyObjects = Ui("AmmoBuyObjects", ammoShop.shopObject);
		ammoShop.reloadText = Label("AmmoText", ammoShop.shopObject, "");
		ammoShop.videoInfoText = Label("AmmoVideoInfo", ammoShop.videoBack, "Watch a video for a free refill");
		ammoShop.weaponPreview = Picture("AmmoWeapon", ammoShop.shopObject, null);
		ammoShop.buyButton = Btn("AmmoBuy", ammoShop.buyObjects, "Refill for 2 skulls");
		ammoShop.videoRewardButton = Btn("AmmoVideo", ammoShop.buyObjects, "Watch video");
		ammoShop.backButton = Btn("AmmoBack", ammoShop.shopObject, "Back");
		ammoShop.shopObject.gameObject.SetActive(false);

		// The per-point buy buttons sit under HealthBuyButtons, while the full-health and back
		// buttons sit directly on the panel.
		InGameShopHealth healthShop = Obj("HealthShop", null).AddComponent<InGameShopHealth>();
		healthShop.iapController = iap;
		healthShop.shopPanel = Obj("HealthShopPanel", healthShop.transform).transform;
		healthShop.upgradeText = Label("HealthText", healthShop.shopPanel, "");
		healthShop.videoInfoText = Label("HealthVideoInfo", healthShop.shopPanel, "Watch a video for one health");
		healthShop.buyButtons = Obj("HealthBuyButtons", healthShop.shopPanel).transform;
		healthShop.buyButton = Btn("HealthBuy", healthShop.buyButtons, "1 health for 2 skulls");
		healthShop.videoRewardButton = Btn("HealthVideo", healthShop.buyButtons, "Watch video");
		healthShop.fullHealthButton = Btn("FullHealth", healthShop.shopPanel, "Full health $0.99");
		healthShop.backButton = Btn("HealthBack", healthShop.shopPanel, "Back");
		healthShop.hpSlidercontroller = Obj("HealthSlider", healthShop.shopPanel).AddComponent<SliderController>();
		healthShop.hpSlidercontroller.childObjects = new Image[7];
		// Each heart image is wrapped in its own slot, so childObjects[i] is the image
		// "HealthPoint(i+1)" inside "HealthSlot(i+1)".
		for (int i = 0; i < 7; i++)
			healthShop.hpSlidercontroller.childObjects[i] = Picture("HealthPoint" + (i + 1), Obj("HealthSlot" + (i + 1), healthShop.hpSlidercontroller.transform).transform, "heart");
		healthShop.shopPanel.gameObject.SetActive(false);

		// The video reward panel and the currency popup below each get their panel, text and
		// buttons, but no listeners here.
		VideoRewardPanel video = Obj("VideoReward", null).AddComponent<VideoRewardPanel>();
		video.parentPanel = Obj("VideoPanel", video.transform);
		video.infoText = Label("VideoInfo", video.parentPanel.transform, "");
		video.loadingImage = Picture("VideoLoading", video.parentPanel.transform, "loading");
		video.watchVideoButton = Btn("WatchVideo", video.parentPanel.transform, "Watch");
		video.cancelButton = Btn("VideoCancel", video.parentPanel.transform, "Cancel");

		WatchVideoCurrencyPopup videoPopup = Obj("WatchVideoPopup", null).AddComponent<WatchVideoCurrencyPopup>();
		videoPopup.parentPanel = Obj("WatchVideoPanel", videoPopup.transform);
		Label("WatchVideoText", videoPopup.parentPanel.transform, "Not enough skulls! Watch a video or buy skulls.");
		videoPopup.watchVideoButton = Btn("PopupWatchVideo", videoPopup.parentPanel.transform, "Watch video");
		videoPopup.buySkullsButton = Btn("PopupBuySkulls", videoPopup.parentPanel.transform, "Buy skulls");
		videoPopup.closeDialogButton = Btn("PopupClose", videoPopup.parentPanel.transform, "Close");

		// The IAP popup shares the scene's IAPController with the health shop.
		IAPPOPUp iapPopup = Obj("IAPPopup", null).AddComponent<IAPPOPUp>();
		iapPopup.parentPanel = Obj("IAPPopupPanel", iapPopup.transform).transform;
		iapPopup.closeButton = Btn("IAPClose", iapPopup.parentPanel, "Close");
		int[] packs = { 20, 50, 125, 250, 600 };
		for (int i = 0; i < packs.Length; i++) {
			IAPInGameController row = Obj("IAPPack" + packs[i], iapPopup.parentPanel).AddComponent<IAPInGameController>();
			row.iapController = iap;
			row.skullPackage = (IAPController.SkullPackageSize)i;
			row.amountOfSkulls = packs[i];
			row.amountText = Label("IAPPack" + packs[i] + "Amount", row.transform, "");
			row.buyButton = Btn("IAPBuy" + packs[i], row.transform, "Buy");
		}

		TutorialScreenController tutorial = Obj("Tutorial", null).AddComponent<TutorialScreenController>();
		string[] pages = { "Drag the left stick to move.", "Drag the right stick to aim and shoot.", "Walk into the shops for ammo and health." };
		tutorial.tutorialScreenObjects = new Transform[pages.Length];
		for (int i = 0; i < pages.Length; i++) {
			Transform screen = Obj("TutorialScreen" + (i + 1), tutorial.transform).transform;
			Label("TutorialText" + (i + 1), screen, pages[i]);
			// Each screen gets its own "TutorialNext" button, so three buttons share that name.
			// Program.FindButton returns the first enabled one it meets in Engine.Scene().
			Btn("TutorialNext", screen, "Next", tutorial.SwitchToNextTutorialScreen);
			tutorial.tutorialScreenObjects[i] = screen;
		}
		// The never-show button and its tick go on the last screen. The tick and all three screens
		// are then hidden.
		Transform lastScreen = tutorial.tutorialScreenObjects[pages.Length - 1];
		tutorial.checkButton = Btn("NeverShow", lastScreen, "Never show again");
		tutorial.checkMark = Picture("NeverShowTick", lastScreen, "tick");
		tutorial.checkMark.gameObject.SetActive(false);
		foreach (Transform screen in tutorial.tutorialScreenObjects) screen.gameObject.SetActive(false);

		// Lightning has intensity 0.3 and three shock colors. Its AudioSource clip is named
		// "thunder".
		GameObject lightning = Obj("Lightning", null);
		lightning.AddComponent<Light>().intensity = 0.3f;
		lightning.AddComponent<AudioSource>().clip = new AudioClip { name = "thunder" };
		LightningController lightningController = lightning.AddComponent<LightningController>();
		lightningController.shockColors = new Color[] { new Color(0.8f, 0.8f, 1), new Color(1, 1, 1), new Color(0.6f, 0.6f, 0.9f) };

		// The rain zone is a trigger box 8 by 4 by 8 centred at (0,0,12), with a particle system.
		GameObject rain = Obj("RainZone", null);
		rain.transform.position = new Vector3(0, 0, 12);
		rain.AddComponent<ParticleSystem>();
		BoxCollider rainCollider = rain.AddComponent<BoxCollider>();
		rainCollider.isTrigger = true;
		rainCollider.size = new Vector3(8, 4, 8);
		rain.AddComponent<RainTrigger>();

		MinimapController minimap = Obj("Minimap", null).AddComponent<MinimapController>();
		minimap.minimapTexture = minimap.gameObject.AddComponent<GUITexture>();
		minimap.minimapTexture.texture = new Texture { name = "minimap" };
		// The inset ends at 1080 + 200 = 1280 and 520 + 200 = 720, the screen size Program.Start
		// sets. The minimap is therefore a 200-pixel square flush with the screen's maximum x and
		// y.
		minimap.minimapTexture.pixelInset = new Rect(1080, 520, 200, 200);
	}

	/// <summary>
	/// Every stick gets both backs and the shared Movement, so each stick can reach the other's
	/// back.
	/// </summary>
	static Joystick Stick(string name, JoystickFunction function, Movement movement, GUITexture movementBack, GUITexture aimBack)
	{
		Joystick stick = Obj(name, null).AddComponent<Joystick>();
		stick.gameObject.AddComponent<GUITexture>().texture = new Texture { name = "stick" };
		stick.joyStickFunction = function;
		stick.playerMovement = movement;
		stick.movementJoyStickBack = movementBack;
		stick.directionJoyStickBack = aimBack;
		return stick;
	}

	static GUITexture StickBack(string name)
	{
		GUITexture back = Obj(name, null).AddComponent<GUITexture>();
		back.texture = new Texture { name = "stickback" };
		return back;
	}

	/// <summary>
	/// Zombie builds a prefab tagged "NPC", with navigation, stats, an HP bar, a minimap pin, four
	/// particle systems, and both an intact body and a burst body.
	/// </summary>
	static Transform Zombie(string name, float speed, ZombieStats.ZombieType type)
	{
		GameObject zombie = Prefab(name);
		zombie.tag = "NPC";
		zombie.AddComponent<NavMeshAgent>().speed = speed;
		zombie.AddComponent<ZombieMovement>();
		BoxCollider body = zombie.AddComponent<BoxCollider>();
		body.size = new Vector3(1, 2, 1);
		// With size 2 and center 1, the box spans from y = 0 to y = 2.
		body.center = new Vector3(0, 1, 0);
		zombie.AddComponent<AudioSource>();
		ZombieStats stats = zombie.AddComponent<ZombieStats>();
		stats.zombieType = type;
		stats.attackDamage = 1;
		stats.explodeAudio = new AudioClip { name = "zombie_explode" };
		// At 2.5, the HP bar sits half a unit above the top of the collider. It is scaled to a
		// thin bar.
		stats.hpBar = Point("HpBar", zombie.transform, new Vector3(0, 2.5f, 0));
		stats.hpBar.localScale = new Vector3(1, 0.1f, 0.1f);
		GameObject pin = Obj("MinimapPin", zombie.transform);
		stats.miniMapPin = pin.AddComponent<Renderer>();
		pin.AddComponent<Minimap_Pin_Controller>();
		stats.bloodPS = Particles("Blood", zombie.transform, 0);
		stats.firePS = Particles("Fire", zombie.transform, 0);
		stats.gutPS = Particles("Guts", zombie.transform, 0);
		stats.explodePS = Particles("ExplodeFx", zombie.transform, 0);
		stats.normalZombie = Obj("Body", zombie.transform);
		stats.normalZombie.AddComponent<Animation>();
		stats.zombieExplode = Obj("BurstBody", zombie.transform);
		stats.zombieExplode.AddComponent<AudioSource>();
		Zombie_Explode burst = stats.zombieExplode.AddComponent<Zombie_Explode>();
		burst.centerOfExplosion = stats.zombieExplode.transform;
		burst.explodePS = Particles("BurstFx", stats.zombieExplode.transform, 0);
		burst.bodyParts = new Rigidbody[3];
		// The burst body holds three rigidbody parts and explodes around its own transform.
		for (int i = 0; i < 3; i++) burst.bodyParts[i] = Obj("BodyPart" + (i + 1), stats.zombieExplode.transform).AddComponent<Rigidbody>();
		return zombie.transform;
	}

	/// <summary>
	/// A pin is a prefab with a Renderer and a pin controller. The three drop pins come from here.
	/// </summary>
	static Transform Pin(string name)
	{
		GameObject pin = Prefab(name);
		pin.AddComponent<Renderer>();
		pin.AddComponent<Minimap_Pin_Controller>();
		return pin.transform;
	}

	static GameObject Barrel(GameObject go, BarrelController controller)
	{
		go.tag = "Barrel";
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, 1);
		go.AddComponent<Renderer>();
		go.AddComponent<AudioSource>();
		Barrel barrel = go.AddComponent<Barrel>();
		barrel.explosionDamage = 2;
		barrel.barrelController = controller;
		barrel.ps = Particles("BarrelFx", go.transform, 0);
		return go;
	}

	/// <summary>
	/// The trigger is a 2-unit box, and its StoreActivation records which shop it opens.
	/// </summary>
	static void ShopTrigger(string name, StoreActivation.ShopType type, Vector3 position)
	{
		GameObject trigger = Obj(name, null);
		trigger.transform.position = position;
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2, 2, 2);
		trigger.AddComponent<StoreActivation>().shopType = type;
	}

	// The parts every scene with a shop has.

	static void SoundManager()
	{
		// Every scene that has buttons calls SoundManager first. The manager holds two sources,
		// with clips named "click" and "cash".
		SoundButtonManager manager = Obj("SoundButtonManager", null).AddComponent<SoundButtonManager>();
		manager.buttonAS = Obj("ButtonSound", manager.transform).AddComponent<AudioSource>();
		manager.buttonAS.clip = new AudioClip { name = "click" };
		manager.cashAS = Obj("CashSound", manager.transform).AddComponent<AudioSource>();
		manager.cashAS.clip = new AudioClip { name = "cash" };
	}

	static void YesNo()
	{
		YesNoDialog dialog = Obj("YesNo", null).AddComponent<YesNoDialog>();
		dialog.parentObj = Obj("YesNoPanel", dialog.transform);
		dialog.infoText = Label("YesNoText", dialog.parentObj.transform, "");
		dialog.yesButton = Btn("Yes", dialog.parentObj.transform, "Yes");
		dialog.noButton = Btn("No", dialog.parentObj.transform, "No");
	}

	/// <summary>
	/// The dialog is returned so a caller can keep it. It also stays in the scene either way.
	/// </summary>
	static WarningPurchaseError PurchaseError()
	{
		WarningPurchaseError dialog = Obj("PurchaseError", null).AddComponent<WarningPurchaseError>();
		dialog.parentPanel = Obj("PurchaseErrorPanel", dialog.transform).transform;
		dialog.infoText = Label("PurchaseErrorText", dialog.parentPanel, "");
		dialog.okButton = Btn("OK", dialog.parentPanel, "OK");
		return dialog;
	}

	/// <summary>
	/// Each call makes a new controller, so the Store and Game scenes each have their own.
	/// </summary>
	static IAPController Iap()
	{
		return Obj("IAPController", null).AddComponent<IAPController>();
	}

	static StoreCurrencyController Currency()
	{
		StoreCurrencyController currency = Obj("Currency", null).AddComponent<StoreCurrencyController>();
		currency.currencyText = Label("SkullBalance", currency.transform, "");
		// An empty array is used here, not null.
		currency.otherCurrencyText = new Text[0];
		Picture("SkullIcon", currency.transform, "skull");
		return currency;
	}

	static Transform Tab(string name, out ScrollRect scroll)
	{
		GameObject tab = Obj(name, null);
		scroll = tab.AddComponent<ScrollRect>();
		return tab.transform;
	}

	/// <summary>The weapons with their inspector values, one array entry per upgrade level.</summary>
	static Weapon[] Weapons()
	{
		// The weapons are parented under "WeaponList". In the Game scene they move to the player
		// afterwards.
		Transform parent = Obj("WeaponList", null).transform;
		// The arguments are names, prices, damage, shootTime, reloadTime, clip size and start
		// bullets. Every array has one entry per level, so each must match names in length: two
		// levels for each gun, one for the grenade.
		Weapon[] w = {
			WeaponObject(parent, WeaponType.Pistol, new[] { "Pistol", "Golden pistol" }, new[] { 0, 50 }, new[] { 1f, 2f }, new[] { 0.4f, 0.3f }, new[] { 1f, 0.8f }, new[] { 8f, 12f }, 99),
			WeaponObject(parent, WeaponType.SubMachine, new[] { "Submachine gun", "Twin submachine guns" }, new[] { 100, 150 }, new[] { 1f, 1f }, new[] { 0.12f, 0.1f }, new[] { 2f, 1.5f }, new[] { 30f, 60f }, 120),
			WeaponObject(parent, WeaponType.ShotGun, new[] { "Shotgun", "Double-barrel shotgun" }, new[] { 150, 200 }, new[] { 1f, 2f }, new[] { 0.8f, 0.6f }, new[] { 2f, 1.5f }, new[] { 6f, 8f }, 36),
			WeaponObject(parent, WeaponType.FlameTrower, new[] { "Flamethrower", "Inferno" }, new[] { 250, 300 }, new[] { 0f, 0f }, new[] { 0.1f, 0.1f }, new[] { 3f, 2f }, new[] { 100f, 150f }, 300),
			WeaponObject(parent, WeaponType.DistractionGrenade, new[] { "Distraction grenade" }, new[] { 5 }, new[] { 0f }, new[] { 0f }, new[] { 0f }, new[] { 0f }, 0),
		};
		w[4].maxWeaponUpgrades = 0;
		return w;
	}

	static Weapon WeaponObject(Transform parent, WeaponType type, string[] names, int[] prices, float[] damage, float[] shootTime, float[] reloadTime, float[] clip, int startBullets)
	{
		Weapon w = Obj(type.ToString(), parent).AddComponent<Weapon>();
		// levels is the length of names, and the derived arrays and maxWeaponUpgrades follow it.
		int levels = names.Length;
		w.weaponType = type;
		w.weaponNames = names;
		// For example, "Golden pistol" becomes "The golden pistol.".
		w.weaponDiscription = Array.ConvertAll(names, n => "The " + n.ToLower() + ".");
		// Art names are lowercased with spaces turned into underscores, so "Twin submachine guns"
		// becomes "twin_submachine_guns".
		w.weaponTexture = Array.ConvertAll(names, n => Art(n.ToLower().Replace(' ', '_')));
		w.weaponPrices = prices;
		w.damage = damage;
		w.shootTime = shootTime;
		w.reloadTime = reloadTime;
		w.reloadAfter = clip;
		w.audioClip = Array.ConvertAll(names, n => new AudioClip { name = "shot" });
		w.reloadClip = Array.ConvertAll(names, n => new AudioClip { name = "reload" });
		// Two-level weapons get two colors, one per level. A one-level weapon gets a single white
		// color.
		w.bulletColor = levels > 1 ? new[] { new Color(1, 0.9f, 0.4f), new Color(1, 0.3f, 0.1f) } : new[] { Color.white };
		// This gives 1 for each gun and 0 for the grenade.
		w.maxWeaponUpgrades = levels - 1;
		// The starting count and the remaining count both begin at startBullets; for the pistol
		// that is 99.
		w.amountOfStartBullets = w.amountOfBulletsLeft = startBullets;
		// The clip starts full at the first level's size, so the pistol starts with 8 and the
		// flamethrower with 100.
		w.bulletsInClip = (int)clip[0];
		return w;
	}

	// Plain building blocks.

	static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the top of the hierarchy.
		go.transform.parent = parent;
		return go;
	}

	static RectTransform Ui(string name, Transform parent)
	{
		// The object is created with a RectTransform so that go.transform can be cast to one.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent;
		return (RectTransform)go.transform;
	}

	/// <summary>A prefab: kept out of the scene, only its copies live in it.</summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		// Prefabs get no parent; their copies are what live in the scene.
		go.isPrefab = true;
		return go;
	}

	static Transform Point(string name, Transform parent, Vector3 localPosition)
	{
		Transform t = Obj(name, parent).transform;
		// The position is relative to the parent passed in.
		t.localPosition = localPosition;
		return t;
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, Transform parent, string sprite)
	{
		Image image = Obj(name, parent).AddComponent<Image>();
		// A null sprite leaves the image empty, and Show only lists images that have a sprite.
		image.sprite = sprite == null ? null : Art(sprite);
		return image;
	}

	/// <summary>A button with its label; the scene's click sound comes with every button.</summary>
	static Button Btn(string name, Transform parent, string label, UnityAction onClick = null)
	{
		// Image and Text sit on the same object as the Button. Show prints an enabled button with
		// its label in quotes rather than as separate text. When onClick is null, no listener is
		// added and the caller wires one later.
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		go.AddComponent<Text>().text = label;
		go.AddComponent<SoundButton>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	static ParticleSystem Particles(string name, Transform parent, float reach)
	{
		ParticleSystem ps = Obj(name, parent).AddComponent<ParticleSystem>();
		// Reach becomes the start speed. Lifetime is 1 for any positive reach and 0 otherwise.
		ps.startSpeed = reach;
		ps.startLifetime = reach > 0 ? 1 : 0;
		return ps;
	}

	static Sprite Art(string name)
	{
		// Art is a blank sprite carrying only its name, which Show prints in brackets.
		return new Sprite { name = name };
	}
}
