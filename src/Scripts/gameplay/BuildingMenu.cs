/*
 * Runs the shop panel shown inside a building. Each building in theShops gets three item slots,
 * rolled by GenerateShopLists and stored by shop index in allItem1, allItem2 and allItem3: slot
 * one is always food, slot two is a consumable, and slot three is an item the player does not yet
 * own. When the panel is enabled, OnEnable loads the current building's slots through
 * updateShopList, and setTexts fills in names, descriptions, icons and inflated prices. The player
 * picks a slot with DoSelection, which runs SetupSelection and then UpdatePriceTexts. buyItem then
 * charges cash, swaps a food stamp, or rolls a steal using the chance SetTextForSteal stored, and
 * a permanent purchase re-rolls the third slot of every shop offering that item. The item1Type to
 * item3Type fields are scratch state shared by generation, drawing and buying, so the order of
 * these calls decides what they hold.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The static fields isShowing, instance, theCurrentBuilding, firstShown and lastDay belong to the
/// class, not to one menu object. instance is assigned only in Start, so code that reads
/// BuildingMenu.instance before Start has run gets null.
/// </summary>
public class BuildingMenu : MonoBehaviour
{
	// Отображается ли меню
	public static bool isShowing = false;

	// Основная панель (панель товаров)
	public RectTransform thePanel;
	// Массив текстовых полей для названий товаров
	public Text[] items;
	// Массив текстовых полей для описаний товаров
	public Text[] itemDescriptions;
	// Предыдущая X-координата
	int previousX = 0;

	// Объект-селектор выбранного товара
	public GameObject itemSelector;
	// Текстовое поле для имени выбранного товара
	public Text itemNameText;
	// Текстовое поле для описания выбранного товара
	public Text itemDescriptionText;
	// Текстовое поле для цены выбранного товара
	public Text itemPriceText;
	// Объекты-штампы еды для каждого товара
	public GameObject foodStamp1;
	/// <summary>
	/// The three foodStamp overlays are switched on by UpdatePriceTexts over slots that hold food
	/// whenever at least one FOOD_STAMP is in the inventory. They are switched off again when no
	/// stamp is held.
	/// </summary>
	public GameObject foodStamp2;
	public GameObject foodStamp3;
	// Аниматоры для товаров на премиум-уровне
	public Animator item1Anim;
	/// <summary>
	/// An animator runs only while its slot's background equals premiumColour, which setTexts
	/// assigns to permanent items. Start, OnEnable and OnDisable switch all three off.
	/// </summary>
	public Animator item2Anim;
	public Animator item3Anim;
	// Изображения кнопок для товаров
	public Image Button1Image;
	/// <summary>
	/// setTexts recolours these images to PremiumButtonColor or the grey default, and then copies
	/// their RGB, with alpha forced to 1, into each Button's normalColor.
	/// </summary>
	public Image Button2Image;
	public Image Button3Image;
	// Кнопки UI для товаров
	public Button button1;
	/// <summary>
	/// The button transforms also act as anchor points: SetupSelection moves itemSelector onto the
	/// transform of the chosen slot's button.
	/// </summary>
	public Button button2;
	public Button button3;
	// Фоновые изображения для товаров
	public Image item1Background;
	/// <summary>
	/// The background colour doubles as the premium flag: setTexts sets it from
	/// InventoryManager.IsItemPermanent and then compares it with premiumColour to decide the
	/// animator and button colour.
	/// </summary>
	public Image item2Background;
	public Image item3Background;
	// Текстовые поля для кнопок
	public Text button1Text;
	/// <summary>
	/// The three button labels are not written anywhere in this class. Slot names go to the items
	/// array instead.
	/// </summary>
	public Text button2Text;
	public Text button3Text;
	// Иконки товаров
	public Image item1Icon;
	/// <summary>
	/// setTexts writes the icons each time it draws. A type without a case in its switch shows
	/// sandwichSprite.
	/// </summary>
	public Image item2Icon;
	public Image item3Icon;
	// Объекты кнопок "Купить" и "Украсть"
	public GameObject buyButton;
	/// <summary>
	/// SetupSelection shows buyButton and stealButton together for a chosen slot. UpdatePriceTexts
	/// may hide buyButton again when the player cannot pay and has no food stamp for that slot.
	/// </summary>
	public GameObject stealButton;
	// Текстовые поля для кнопок "Купить" и "Украсть"
	public Text buyButtonText;
	/// <summary>
	/// stealButtonText gets "STEAL" plus a whole-number percentage from SetTextForSteal.
	/// buyButtonText switches between BUY and EXCHANGE STAMP depending on stamps and food.
	/// </summary>
	public Text stealButtonText;

	// Флаг покупки постоянного товара
	private bool boughtPermItem = false;

	// Шанс кражи для мелких предметов
	public float smallItemStealChance = 30f;
	// Шанс кражи для крупных предметов
	public float bigItemStealChance = 5f;

	// Итоговые цены товаров в слотах
	private float price1;
	/// <summary>
	/// price1 to price3 hold the shelf price of each slot: setTexts stores the base price and then
	/// multiplies it by the inflation factor. SetupSelection prints these values and
	/// UpdatePriceTexts compares them with cash. buyItem works out its own charge from the base
	/// price fields instead.
	/// </summary>
	private float price2;
	private float price3;
	// Шансы кражи товаров в слотах
	private float item1StealChance;
	/// <summary>
	/// item1StealChance to item3StealChance are written by SetTextForSteal each time
	/// UpdatePriceTexts runs with that slot selected. buyItem adds 9 to the stored value before
	/// rolling.
	/// </summary>
	private float item2StealChance;
	private float item3StealChance;
	// Количество удачных краж подряд
	private int stealAttemptCount;

	// Цены всех товаров
	public float sandwichPrice;
	/// <summary>
	/// These are base prices set in the inspector. setTexts and buyItem multiply them by the
	/// inflation factor of the current GovEvent level, while getPriceForItem returns them
	/// unchanged.
	/// </summary>
	public float sausagePrice;
	public float fruitPrice;
	public float crispsPrice;
	public float dogfoodPrice;
	public float beerPrice;
	public float mealdealPrice;
	public float deodorantPrice;
	public float cigPrice;
	public float clothesPrice;
	public float sleepingBagPrice;
	public float guitarPrice;
	public float coffeePrice;
	public float chocolatePrice;
	public float hotdogPrice;
	public float scratchcardPrice;
	public float newShoesPrice;
	public float winterCoatPrice;
	public float sanitizerPrice;
	public float hatPrice;
	public float glovesPrice;
	public float pillsPrice;
	public float biggerBagPrice;
	public float tiePrice;
	public float textbookPrice;
	public float readingGlassesPrice;
	public float guitarPickPrice;
	public float busPassPrice;
	public float cupPrice;
	public float soapPrice;
	public float tentPrice;
	public float scarfPrice;
	public float vitaminsPrice;
	public float blanketPrice;
	public float burgerPrice;
	public float novelPrice;
	public float litterPickerPrice;
	public float hotChocPrice;
	public float toothbrushPrice;
	public float pillowPrice;
	public float mobilePrice;
	public float cakePrice;
	public float secureBagPrice;
	public float libraryCardPrice;
	public float bookmarkPrice;
	public float fingerlessGlovesPrice;
	public float freshSocksPrice;
	public float dogCollarPrice;
	public float foodStampPrice;
	public float energyDrinkPrice;
	public float saladPrice;
	public float shadesPrice;
	public float spiritsPrice;
	public float sweaterPrice;
	public float breadLoafPrice;
	public float umbrellaPrice;
	public float flaskPrice;
	public float underwearPrice;
	public float markerPenPrice;
	public float wetWipesPrice;
	public float trashBagPrice;
	public float neckerchiefPrice;
	public float walletPrice;
	public float waterproofTrousersPrice;
	public float wristWatchPrice;
	public float magazinePrice;
	public float snackBarPrice;
	public float lighterPrice;
	public float sanitariesPrice;
	public float shawlPrice;
	public float sodaPrice;
	public float spareTopPrice;
	public float bandanaPrice;
	public float canePrice;
	public float headbandPrice;
	public float matchesPrice;
	public float rockPrice;
	public float juicePrice;
	public float pepdrinkPrice;
	public float fishnchipsPrice;

	// Флаг, указывающий, что уже была предпринята попытка кражи
	public bool hasStolen = false;

	// Цвет обычной кнопки
	private Color theNonPremiumButtonColor = new Color(0.33f, 0.33f, 0.33f, 1f);

	// Цвет фона обычного товара
	private Color nonPremiumColour;
	// Цвет фона товара на премиум-уровне
	public Color premiumColour;
	// Цвет премиум-кнопки
	public Color PremiumButtonColor;
	// Аудиоклип для звука "есть"
	public AudioClip eatClip;

	// Текущий индекс выбранного товара
	private int currentSelection = 0;
	// Номер последнего дня
	static int lastDay;

	// Списки типов товаров для каждой позиции
	public List<itemTypes> allItem1 = new List<itemTypes>();
	/// <summary>
	/// Like allItem1, these lists hold one entry per shop at the same index as theShops. Only
	/// RefreshShops appends entries; single-shop refreshes overwrite allItem3 and leave the other
	/// two lists alone.
	/// </summary>
	public List<itemTypes> allItem2 = new List<itemTypes>();
	public List<itemTypes> allItem3 = new List<itemTypes>();

	// Флаг первого показа
	static bool firstShown = false;

	// Текущий объект здания
	public static Building theCurrentBuilding;
	// Статический экземпляр данного объекта
	public static BuildingMenu instance;

	// Спрайты всех товаров
	public Sprite sandwichSprite;
	/// <summary>
	/// setTexts picks one of these sprites per slot according to the slot's type. sandwichSprite is
	/// the starting value of every pass, so a type without its own case shows it.
	/// </summary>
	public Sprite sausageSprite;
	public Sprite fruitSprite;
	public Sprite crispsSprite;
	public Sprite dogfoodSprite;
	public Sprite beerSprite;
	public Sprite mealdealSprite;
	public Sprite deoderantSprite;
	public Sprite cigarettesSprite;
	public Sprite newclothesSprite;
	public Sprite sleepingbagSprite;
	public Sprite guitarSprite;
	public Sprite coffeeSprite;
	public Sprite chocolateSprite;
	public Sprite hotdogSprite;
	public Sprite scratchcardSprite;
	public Sprite newShoesSprite;
	public Sprite winterCoatSprite;
	public Sprite sanitizerSprite;
	public Sprite hatSprite;
	public Sprite glovesSprite;
	public Sprite pillsSprite;
	public Sprite biggerBagSprite;
	public Sprite tieSprite;
	public Sprite textbookSprite;
	public Sprite readingGlassesSprite;
	public Sprite guitarPickSprite;
	public Sprite busPassSprite;
	public Sprite cupSprite;
	public Sprite soapSprite;
	public Sprite tentSprite;
	public Sprite scarfSprite;
	public Sprite vitaminsSprite;
	public Sprite blanketSprite;
	public Sprite burgerSprite;
	public Sprite novelSprite;
	public Sprite litterPickerSprite;
	public Sprite hotChocolateSprite;
	public Sprite toothbrushSprite;
	public Sprite pillowSprite;
	public Sprite mobileSprite;
	public Sprite cakeSprite;
	public Sprite secureBagSprite;
	public Sprite libraryCardSprite;
	public Sprite libraryBookSprite;
	public Sprite BookmarkSprite;
	public Sprite fingerlessGlovesSprite;
	public Sprite freshSocksSprite;
	public Sprite dogCollarSprite;
	public Sprite foodStampSprite;
	public Sprite energyDrinkSprite;
	public Sprite saladSprite;
	public Sprite shadesSprite;
	public Sprite spiritsprite;
	public Sprite sweaterSprite;
	public Sprite breadloafSprite;
	public Sprite umbrellaSprite;
	public Sprite flaskSprite;
	public Sprite underwearSprite;
	public Sprite markerPenSprite;
	public Sprite wetWipesSprite;
	public Sprite trashBagsSprite;
	public Sprite neckerchiefSprite;
	public Sprite walletSprite;
	public Sprite waterproofTrousersSprite;
	public Sprite wristWatchSprite;
	public Sprite magazineSprite;
	public Sprite snackBarSprite;
	public Sprite lighterSprite;
	public Sprite sodaSprite;
	public Sprite shawlSprite;
	public Sprite caneSprite;
	public Sprite spareTopSprite;
	public Sprite bandanaSprite;
	public Sprite headbandSprite;
	public Sprite matchesSprite;
	public Sprite rockSprite;
	public Sprite pepdrinkSprite;
	public Sprite juiceSprite;
	public Sprite fishnchipsSprite;
	public Sprite sanitariesSprite;

	// Доступные типы товаров
	public enum itemTypes
	{
		/// <summary>
		/// These are shop-side item kinds. InventoryManager.ConvertToInventoyItemType maps them to
		/// ITEM_TYPES for inventory, food and permanence checks, and ConvertToShopItemType maps
		/// rewards back.
		/// </summary>
		SANDWICH,
		SAUSAGEROLL,
		FRUIT,
		CRISPS,
		DOGFOOD,
		BEER,
		MEALDEAL,
		DEODORANT,
		CIGARETTES,
		NEWCLOTHES,
		SLEEPINGBAG,
		GUITAR,
		COFFEE,
		CHOCOLATE,
		HOTDOG,
		SCRATCHCARD,
		NEWSHOES,
		WINTERCOAT,
		SANITIZER,
		HAT,
		GLOVES,
		PILLS,
		BIGGERBAG,
		TIE,
		TEXTBOOK,
		READINGGLASSES,
		GUITARPICK,
		BUSPASS,
		CUP,
		SOAP,
		TENT,
		SCARF,
		VITAMINS,
		BLANKET,
		BURGER,
		NOVEL,
		LITTERPICKER,
		HOT_CHOC,
		TOOTHBRUSH,
		PILLOW,
		MOBILE_PHONE,
		CAKE,
		SECURE_BAG,
		LIBRARY_CARD,
		LIBRARY_BOOK,
		BOOKMARK,
		FINGERLESS_GLOVES,
		FRESH_SOCKS,
		DOG_COLLAR,
		FOOD_STAMP,
		ENERGY_DRINK,
		SALAD,
		SHADES,
		SPIRITS,
		SWEATER,
		BREAD_LOAF,
		UMBRELLA,
		FLASK,
		UNDERWEAR,
		MARKER_PEN,
		BEGGING_SIGN,
		WET_WIPES,
		BIN_LINERS,
		NECKERCHIEF,
		WALLET,
		WATERPROOF_TROUSERS,
		WRIST_WATCH,
		MAGAZINE,
		SNACK_BAR,
		RADIO,
		LIGHTER,
		SHAWL,
		SODA,
		BANDANA,
		CANE,
		SPARE_TOP,
		HEADBAND,
		MATCHES,
		ROCK,
		PEP_DRINK,
		JUICE,
		FISH_N_CHIPS,
		SANITARIES,
	}

	// Текущий и прошлый типы товаров
	itemTypes item1Type = itemTypes.BEER;
	/// <summary>
	/// item1Type to item3Type hold the types now drawn in the three slots. BEER is their resting
	/// value, set at start and again at the end of GenerateShopLists, and OnEnable reads BEER in
	/// slot three as a sign that no shop has been loaded yet.
	/// </summary>
	itemTypes item2Type = itemTypes.BEER;
	itemTypes item3Type = itemTypes.BEER;
	public static itemTypes previousPermItem = itemTypes.BEER;
	/// <summary>
	/// A building's index in this list is its shop ID in all three slot lists. theCurrentBuilding
	/// must be in the list before updateShopList or RefreshSingleShop run, because IndexOf then
	/// returns -1 and the list indexing throws ArgumentOutOfRangeException.
	/// </summary>
	public List<Building> theShops = new List<Building>();

	// Инициализация и настройка кнопок и UI элементов
	void Start()
	{
		// instance is set before anything else. One second later, wait deactivates the parent, and
		// the static field keeps pointing at this component while it is inactive.
		instance = this;
		// Установить цвет для обычных товаров
		nonPremiumColour = new Color(0.44f, 0.44f, 0.44f, 0.48f);
		// Установить цвет для обычных кнопок
		Button1Image.color = theNonPremiumButtonColor;
		Button2Image.color = theNonPremiumButtonColor;
		Button3Image.color = theNonPremiumButtonColor;

		// Задать цвета состояний кнопок
		ColorBlock colorBlock = button1.colors;
		// Each Button's normal and disabled colours are copied from its image, so the button stays
		// the same grey whether it is interactable or not. setTexts later rewrites only
		// normalColor.
		colorBlock.normalColor = Button1Image.color;
		colorBlock.disabledColor = Button1Image.color;
		button1.colors = colorBlock;
		colorBlock = button2.colors;
		colorBlock.normalColor = Button2Image.color;
		colorBlock.disabledColor = Button2Image.color;
		button2.colors = colorBlock;
		colorBlock = button3.colors;
		colorBlock.normalColor = Button3Image.color;
		colorBlock.disabledColor = Button3Image.color;
		button3.colors = colorBlock;

		// Выключить аниматоры изначально
		item1Anim.enabled = false;
		item2Anim.enabled = false;
		item3Anim.enabled = false;

		// Запустить корутину ожидания
		StartCoroutine("wait");
	}

	// Корутина для немного задержки обновления списка товаров
	IEnumerator wait()
	{
		// RefreshShops runs one second after Start, not inside it. It reads the
		// ProgressionManager, InventoryManager, GovEvent, MaladyManager, GameManager and Tramp
		// singletons, and each must exist by then or the calls throw.
		yield return new WaitForSeconds(1);
		RefreshShops();
		// Deactivating the parent hides the whole shop and runs OnDisable on this component. That
		// call toggles pause on and fades ambience in. OnEnable ignores the first activation and
		// any within three seconds of level load, so this start-up cycle never opens a shop.
		transform.parent.gameObject.SetActive(false);
	}

	// Метод обновления списка товаров во всех магазинах
	public void RefreshShops()
	{
		// The three lists are rebuilt from scratch with one entry per shop in theShops order, so
		// index i in each list always belongs to theShops[i]. An empty theShops leaves them empty,
		// so updateShopList needs at least one listed shop.
		allItem1.Clear();
		allItem2.Clear();
		allItem3.Clear();

		// Заполняем списки типами товаров по порядку
		for (int i = 0; i < theShops.Count; i++)
		{
			// The loop index is passed as the id. GenerateShopLists also writes the shared slot
			// fields and redraws the UI while it runs, and it leaves those fields at BEER when it
			// returns.
			itemTypes[] items = GenerateShopLists(i);
			allItem1.Add(items[0]);
			allItem2.Add(items[1]);
			allItem3.Add(items[2]);
		}

		// These two calls draw the UI from the slot fields, which GenerateShopLists has just reset
		// to BEER. The contents of a real shop are loaded later by updateShopList.
		setTexts();
		UpdatePriceTexts();
	}

	// Метод изменения товаров в отдельном магазине
	void ChangeShopItems(int theShopID)
	{
		// Only the third slot of the given shop is replaced; its first two slots keep their
		// earlier rolls. updateShopList then redraws the panel from the entry of
		// theCurrentBuilding, so the visible slots change only when the edited shop is the current
		// one.
		item1Type = itemTypes.BEER;
		item2Type = itemTypes.BEER;
		item3Type = itemTypes.BEER;
		// The id passed on is the shop index times a random 0 to 99; for shop 3 and a roll of 42
		// it is 126. Shop 0 always passes 0.
		itemTypes[] items = GenerateShopLists(theShopID * UnityEngine.Random.Range(0, 100));
		allItem3[theShopID] = items[2];
		// The slots shown afterwards come from theCurrentBuilding's index, which must be listed in
		// theShops.
		updateShopList(theShops[theShopID]);
	}

	// Получить ID магазина по объекту здания
	int GetShopID(Building theBuilding)
	{
		// Returns the position of theBuilding in theShops, or -1 when it is not listed, as
		// List.IndexOf does.
		return theShops.IndexOf(theBuilding);
	}

	// Проверить все магазины на наличие конкретного товара
	public void CheckAllOtherShopsForItemAndRefresh(itemTypes itemType)
	{
		// Every shop whose third slot holds itemType gets a new third item, and the current shop
		// counts when it still matches. buyItem calls this after a permanent purchase so the same
		// item is no longer offered in other shops. Each match also redraws the panel through
		// ChangeShopItems.
		for (int i = 0; i < allItem3.Count; i++)
		{
			if (allItem3[i] == itemType)
				ChangeShopItems(i);
		}
	}

	// Метод обновления только текущего магазина
	void RefreshSingleShop()
	{
		// This does the same work as ChangeShopItems but for the shop the player is in. theID is
		// -1 when theCurrentBuilding is not in theShops, and then the allItem3 assignment throws.
		int theID = theShops.IndexOf(theCurrentBuilding);
		item1Type = itemTypes.BEER;
		item2Type = itemTypes.BEER;
		item3Type = itemTypes.BEER;
		// The current index times a random 0 to 99 becomes the id. When buyItem calls this after a
		// permanent item, boughtPermItem is still true, so GenerateShopLists fills the new third
		// slot with a converted random reward.
		itemTypes[] items = GenerateShopLists(theID * UnityEngine.Random.Range(0, 100));
		allItem3[theID] = items[2];
		updateShopList(theCurrentBuilding);
	}

	// Метод генерирования списков товаров
	public itemTypes[] GenerateShopLists(int id)
	{
		// Setting all three slots to BEER makes the while test true on entry, so at least one full
		// roll always happens. The loop then repeats until the three slots hold three different
		// types.
		item1Type = itemTypes.BEER;
		item2Type = itemTypes.BEER;
		item3Type = itemTypes.BEER;
		// A retry re-rolls every slot, not only the ones that clash. Slot two keeps its earlier
		// value when no branch of its ladder fires, so BEER or a previous roll can take part in
		// the comparison.
		while ((item1Type == item2Type) || (item1Type == item3Type) || (item2Type == item3Type))
		{
			// theX is redrawn until it differs by at least 12 from the previous slot-one roll.
			// That roll is kept in previousX across calls and across shops: with previousX at 40,
			// only 0 to 28 and 52 to 99 are accepted.
			int theX = UnityEngine.Random.Range(0, 100);
			while (Mathf.Abs(theX - previousX) < 12)
				theX = UnityEngine.Random.Range(0, 100);

			// id is multiplied by a random whole factor while it is below 12 (6 to 9 under 4, 4 to
			// 7 under 8, 2 or 3 under 12) and then divided by 4 with integer division, on every
			// pass of the loop. For id 2 and a factor of 7 this gives 14, and 14 / 4 is 3.
			if (id < 4)
				id *= UnityEngine.Random.Range(6, 10);
			else if (id < 8)
				id *= UnityEngine.Random.Range(4, 8);
			else if (id < 12)
				id *= UnityEngine.Random.Range(2, 4);
			id /= 4;
			// The ladder below gives slot one the first bracket whose upper bound is above theX
			// and whose item is unlocked, so a locked item passes its range to the next unlocked
			// bracket. With theX at 25 and BREAD_LOAF locked, the roll falls to SAUSAGEROLL (bound
			// 38) if that is unlocked. Rolls of 92 to 99, and any roll with no unlocked bracket
			// left, give CRISPS.
			previousX = theX;

			// Первый товар зависит от условий
			if (theX < 20 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SANDWICH))
				item1Type = itemTypes.SANDWICH;

			else if (theX < 30 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BREAD_LOAF))
				item1Type = itemTypes.BREAD_LOAF;

			else if (theX < 38 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SAUSAGEROLL))
				item1Type = itemTypes.SAUSAGEROLL;

			else if (theX < 47 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.HOTDOG))
				item1Type = itemTypes.HOTDOG;

			else if (theX < 54 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.FRUIT))
				item1Type = itemTypes.FRUIT;

			else if (theX < 58 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.CHOCOLATE))
				item1Type = itemTypes.CHOCOLATE;

			else if (theX < 72 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BURGER))
				item1Type = itemTypes.BURGER;

			else if (theX < 83 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SNACK_BAR))
				item1Type = itemTypes.SNACK_BAR;

			else if (theX < 85 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SALAD))
				item1Type = itemTypes.SALAD;

			else if (theX < 92 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.FISH_N_CHIPS))
				item1Type = itemTypes.FISH_N_CHIPS;

			else item1Type = itemTypes.CRISPS;


			// Второй товар аналогичным образом
			theX = UnityEngine.Random.Range(0, 100);

			// The brackets run 0 to 6 PEP_DRINK, 7 to 17 SCRATCHCARD, and so on up to 81 to 86
			// MATCHES. A locked item again falls through to later brackets. The last branch has no
			// bound, so MAGAZINE catches everything left when it is unlocked. The overrides after
			// this ladder can still replace slot two.
			if (theX < 7 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.PEP_DRINK)) item2Type = itemTypes.PEP_DRINK;
			else if (theX < 18 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SCRATCHCARD)) item2Type = itemTypes.SCRATCHCARD;
			else if (theX < 23 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.ENERGY_DRINK)) item2Type = itemTypes.ENERGY_DRINK;
			else if (theX < 26 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SANITIZER)) item2Type = itemTypes.SANITIZER;
			else if (theX < 29 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.PILLS)) item2Type = itemTypes.PILLS;
			else if (theX < 37 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.DEODORANT)) item2Type = itemTypes.DEODORANT;
			else if (theX < 43 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SPIRITS)) item2Type = itemTypes.SPIRITS;
			else if (theX < 47 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.WET_WIPES)) item2Type = itemTypes.WET_WIPES;
			else if (theX < 52 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.LIGHTER)) item2Type = itemTypes.LIGHTER;
			else if (theX < 56 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BIN_LINERS)) item2Type = itemTypes.BIN_LINERS;
			else if (theX < 66 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BEER)) item2Type = itemTypes.BEER;
			else if (theX < 76 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.CIGARETTES)) item2Type = itemTypes.CIGARETTES;
			else if (theX < 81 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SODA)) item2Type = itemTypes.SODA;
			else if (theX < 87 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.MATCHES)) item2Type = itemTypes.MATCHES;
			else if (ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.MAGAZINE)) item2Type = itemTypes.MAGAZINE;

			// Проверить наличие алкогольной или табачной зависимости
			if (Tramp.theTramp.happiness < 60)
			{
				// With happiness below 60, two rolls on 0 to 99 can replace slot two. A roll above
				// 90 (91 to 99, 9 chances in 100) forces BEER. ALC_ADDICT lowers that bar to 50,
				// giving 49 chances in 100.
				int val = 90;
				if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_ADDICT)) val = 50;
				if (UnityEngine.Random.Range(0, 100) > val) item2Type = itemTypes.BEER;
				// val is not set back between the two rolls, so an alcohol addiction also lowers
				// the cigarette bar to 50. The cigarette roll comes second and wins when both
				// pass. The dog check that follows then overrides both when hasDog is 1. It gives
				// DOGFOOD when a 20 to 69 roll exceeds dogHunger or a 30% roll passes: with
				// dogHunger at 44 the first test passes 25 times in 50, so the total chance is 0.5
				// + 0.5 × 0.3 = 0.65.
				if (MaladyManager.instance.HasMalady(MaladyTypes.CIG_ADDICT)) val = 50;
				if (UnityEngine.Random.Range(0, 100) > val) item2Type = itemTypes.CIGARETTES;
			}

			// Возможность купить корм для собаки
			if (GameManager.theGameManager.hasDog == 1)
				if (UnityEngine.Random.Range(20, 70) > Tramp.theTramp.dogHunger || UnityEngine.Random.Range(0, 10) < 3) item2Type = itemTypes.DOGFOOD;

			// Вариант покупки женской гигиены
			if (ProgressionManager.instance.currentGender == GENDERS.FEMALE)
			{
				// For a female character with periodNeedsHandling set, a value above 0.6 gives
				// about 40%. If that roll fails, or the flag is clear, the else branch rolls 12%,
				// so the chance with the flag set is about 0.4 + 0.6 × 0.12 = 0.472.
				if (GameManager.theGameManager.periodNeedsHandling && UnityEngine.Random.value > 0.6f)
					item2Type = itemTypes.SANITARIES;
				else
				{
					if (UnityEngine.Random.value < 0.12f) item2Type = itemTypes.SANITARIES;
				}
			}

			// Третий товар с разными вариантами
			theX = UnityEngine.Random.Range(0, 100);


			// Выбор третьего товара: срабатывает первая подходящая проверка
			if (theX < 3 && InventoryManager.instance.GetItemCount(ITEM_TYPES.NEWCLOTHES) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.NEWCLOTHES)) item3Type = itemTypes.NEWCLOTHES;
			else if (theX < 5 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SLEEPINGBAG) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SLEEPINGBAG)) item3Type = itemTypes.SLEEPINGBAG;
			else if (theX < 12 && InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITAR) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.GUITAR)) item3Type = itemTypes.GUITAR;
			else if (theX < 12 && InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITAR) > 0 && InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITARPICK) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.GUITARPICK)) item3Type = itemTypes.GUITARPICK;
			else if (theX < 15 && InventoryManager.instance.GetItemCount(ITEM_TYPES.NEWSHOES) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.NEWSHOES)) item3Type = itemTypes.NEWSHOES;
			else if (theX < 17 && InventoryManager.instance.GetItemCount(ITEM_TYPES.HEADBAND) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.HEADBAND)) item3Type = itemTypes.HEADBAND;
			else if (theX < 19 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BOOKMARK) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BOOKMARK)) item3Type = itemTypes.BOOKMARK;
			else if (theX < 21 && InventoryManager.instance.GetItemCount(ITEM_TYPES.CANE) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.CANE)) item3Type = itemTypes.CANE;
			else if (theX < 23 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SHAWL) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SHAWL)) item3Type = itemTypes.SHAWL;
			else if (theX < 25 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SPARE_TOP) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SPARE_TOP)) item3Type = itemTypes.SPARE_TOP;
			else if (theX < 27 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BANDANA) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BANDANA)) item3Type = itemTypes.BANDANA;
			else if (theX < 29 && InventoryManager.instance.GetItemCount(ITEM_TYPES.WINTERCOAT) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.WINTERCOAT)) item3Type = itemTypes.WINTERCOAT;
			else if (theX < 31 && InventoryManager.instance.GetItemCount(ITEM_TYPES.HAT) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.HAT)) item3Type = itemTypes.HAT;
			else if (theX < 33 && InventoryManager.instance.GetItemCount(ITEM_TYPES.GLOVES) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.GLOVES)) item3Type = itemTypes.GLOVES;
			else if (theX < 35 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BIGGERBAG) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BIGGERBAG)) item3Type = itemTypes.BIGGERBAG;
			else if (theX < 37 && InventoryManager.instance.GetItemCount(ITEM_TYPES.TIE) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.TIE)) item3Type = itemTypes.TIE;
			else if (theX < 39 && InventoryManager.instance.GetItemCount(ITEM_TYPES.TEXTBOOK) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.TEXTBOOK)) item3Type = itemTypes.TEXTBOOK;
			else if (theX < 41 && InventoryManager.instance.GetItemCount(ITEM_TYPES.READINGGLASSES) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.READINGGLASSES)) item3Type = itemTypes.READINGGLASSES;
			else if (theX < 43 && InventoryManager.instance.GetItemCount(ITEM_TYPES.FINGERLESS_GLOVES) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.FINGERLESS_GLOVES)) item3Type = itemTypes.FINGERLESS_GLOVES;
			else if (theX < 45 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BUSPASS) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BUSPASS)) item3Type = itemTypes.BUSPASS;
			else if (theX < 47 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SOAP) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SOAP)) item3Type = itemTypes.SOAP;
			else if (theX < 49 && InventoryManager.instance.GetItemCount(ITEM_TYPES.TENT) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.TENT)) item3Type = itemTypes.TENT;
			else if (theX < 51 && InventoryManager.instance.GetItemCount(ITEM_TYPES.FRESH_SOCKS) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.FRESH_SOCKS)) item3Type = itemTypes.FRESH_SOCKS;
			else if (theX < 53 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BLANKET) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.BLANKET)) item3Type = itemTypes.BLANKET;
			else if (theX < 55 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SHADES) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SHADES)) item3Type = itemTypes.SHADES;
			else if (theX < 57 && InventoryManager.instance.GetItemCount(ITEM_TYPES.LITTER_PICKER) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.LITTER_PICKER)) item3Type = itemTypes.LITTERPICKER;
			else if (theX < 60 && InventoryManager.instance.GetItemCount(ITEM_TYPES.NOVEL) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.NOVEL)) item3Type = itemTypes.NOVEL;
			else if (theX < 62 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SCARF) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SCARF)) item3Type = itemTypes.SCARF;
			else if (theX < 64 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SWEATER) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SWEATER)) item3Type = itemTypes.SWEATER;
			else if (theX < 67 && InventoryManager.instance.GetItemCount(ITEM_TYPES.TOOTHBRUSH) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.TOOTHBRUSH)) item3Type = itemTypes.TOOTHBRUSH;
			else if (theX < 70 && InventoryManager.instance.GetItemCount(ITEM_TYPES.UMBRELLA) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.UMBRELLA)) item3Type = itemTypes.UMBRELLA;
			else if (theX < 72 && InventoryManager.instance.GetItemCount(ITEM_TYPES.PILLOW) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.PILLOW)) item3Type = itemTypes.PILLOW;
			else if (theX < 74 && GameManager.theGameManager.hasDog == 1 && InventoryManager.instance.GetItemCount(ITEM_TYPES.DOG_COLLAR) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.DOG_COLLAR)) item3Type = itemTypes.DOG_COLLAR;
			else if (theX < 77 && InventoryManager.instance.GetItemCount(ITEM_TYPES.MOBILE_PHONE) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.MOBILE_PHONE)) item3Type = itemTypes.MOBILE_PHONE;
			else if (theX < 81 && InventoryManager.instance.GetItemCount(ITEM_TYPES.SECURE_BAG) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SECURE_BAG)) item3Type = itemTypes.SECURE_BAG;
			else if (theX < 83 && InventoryManager.instance.GetItemCount(ITEM_TYPES.UNDERWEAR) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.UNDERWEAR)) item3Type = itemTypes.UNDERWEAR;
			else if (theX < 85 && InventoryManager.instance.GetItemCount(ITEM_TYPES.NECKERCHIEF) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.NECKERCHIEF)) item3Type = itemTypes.NECKERCHIEF;
			else if (theX < 87 && InventoryManager.instance.GetItemCount(ITEM_TYPES.WALLET) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.WALLET)) item3Type = itemTypes.WALLET;
			else if (theX < 91 && InventoryManager.instance.GetItemCount(ITEM_TYPES.WATERPROOF_TROUSERS) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.WATERPROOF_TROUSERS)) item3Type = itemTypes.WATERPROOF_TROUSERS;
			else if (theX < 94 && InventoryManager.instance.GetItemCount(ITEM_TYPES.WRIST_WATCH) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.WRIST_WATCH)) item3Type = itemTypes.WRIST_WATCH;
			else if (theX < 97 && InventoryManager.instance.GetItemCount(ITEM_TYPES.FLASK) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.FLASK)) item3Type = itemTypes.FLASK;
			else if (theX < 100 && InventoryManager.instance.GetItemCount(ITEM_TYPES.MARKER_PEN) < 1 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.MARKER_PEN)) item3Type = itemTypes.MARKER_PEN;
			else item3Type = itemTypes.SANDWICH;

			// Если постоянных предметов больше десяти и шанс выпал - изменить тип
			if (InventoryManager.instance.GetPermItemCount() > 10 && UnityEngine.Random.value > 0.8f)
				item3Type = InventoryManager.instance.ConvertToShopItemType(InventoryManager.instance.GetRandomAllItemReward());

			// Если только что был куплен постоянный товар - тоже изменить
			if (boughtPermItem)
				item3Type = InventoryManager.instance.ConvertToShopItemType(InventoryManager.instance.GetRandomAllItemReward());

			// SANDWICH is what the slot-three ladder above falls back to. In that ladder each item
			// needs an inventory count below 1 and an unlock, and DOG_COLLAR also needs a dog. A
			// miss falls to the next item, since every later bound is higher: with theX at 8 and a
			// guitar owned, GUITARPICK is tried, then NEWSHOES. Before this test, slot three
			// becomes a converted random reward in two cases: with more than ten permanent items
			// and a 20% roll, or whenever boughtPermItem is set. A SANDWICH is replaced here the
			// same way.
			if (item3Type == itemTypes.SANDWICH)
				item3Type = InventoryManager.instance.ConvertToShopItemType(InventoryManager.instance.GetRandomAllItemReward());
		}
		// The three types are copied into the array before the fields are reset. Callers use only
		// the returned array.
		itemTypes[] items = new itemTypes[3];
		items[0] = item1Type;
		items[1] = item2Type;
		items[2] = item3Type;
		// Drawing here paints the freshly rolled types into the visible slots, whichever shop they
		// were rolled for. updateShopList repaints the current shop afterwards where a caller runs
		// it.
		setTexts();
		UpdatePriceTexts();
		// The fields go back to BEER after drawing. This is the value OnEnable checks when
		// deciding whether to roll every shop again.
		item1Type = itemTypes.BEER;
		item2Type = itemTypes.BEER;
		item3Type = itemTypes.BEER;
		return (items);
	}

	// Метод обновления списка товаров для текущего магазина
	public void updateShopList(Building theShop)
	{
		// The slots are read from theCurrentBuilding's index in theShops. A building missing from
		// the list gives -1 here, and the reads below then throw.
		int theID = theShops.IndexOf(theCurrentBuilding);

		// Empty lists, as before wait has run, are filled first so the reads below find entries.
		if (allItem1 == null || allItem1.Count < 1)
			RefreshShops();
		item1Type = allItem1[theID];
		item2Type = allItem2[theID];
		item3Type = allItem3[theID];
		// Backgrounds are set to the grey colour before setTexts runs, and setTexts sets each one
		// again from its new type. This way a premium colour from the previous shop does not carry
		// over.
		item1Background.color = nonPremiumColour;
		item2Background.color = nonPremiumColour;
		item3Background.color = nonPremiumColour;
		// -1 means no slot is selected. UpdatePriceTexts skips its per-slot checks for it, and a
		// later SetupSelection hides the buy and steal buttons.
		currentSelection = -1;
		setTexts();
		UpdatePriceTexts();
	}

	// Установка текстовых описаний и цен для всех товаров
	void setTexts()
	{
		// Определяем множитель инфляции
		float infMult = 1f;
		// Inflation level 0 leaves prices as set, 1 adds 10%, 2 adds 20%, and any other level,
		// including 3, adds 35%. The factor is applied after the loop, and only to the three slot
		// prices.
		switch (GovEvent.instance.GetEventLevel(GovEvent.TYPE.INFLATION))
		{
			case 0: infMult = 1f; break;
			case 1: infMult = 1.1f; break;
			case 2: infMult = 1.2f; break;
			default: infMult = 1.35f; break;
		}

		// ratBoost is 1 unless the RATIONER perk is held. With the perk, the hunger figures in
		// descriptions are multiplied by GameManager.rationerHungerMultiplier and truncated by the
		// int casts.
		int theBoost = 0;
		float ratBoost = 1;
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.RATIONER)) ratBoost = GameManager.rationerHungerMultiplier;

		// Проходимся по каждой позиции и обновляем UI
		for (int i = 0; i < 3; i++)
		{
			// Each pass starts with the sandwich sprite and a price of 0. A type with no case
			// below (LIBRARY_BOOK, BEGGING_SIGN, RADIO or ROCK) keeps both and leaves that slot's
			// name and description texts as they were.
			itemTypes theType = item1Type;
			float itemPrice = 0f;
			Sprite theSprite = sandwichSprite;
			// Slot 0 reads item1Type, slot 1 item2Type and slot 2 item3Type. The items and
			// itemDescriptions arrays need at least three entries or the writes below throw.
			if (i == 1) theType = item2Type; else if (i == 2) theType = item3Type; else theType = item1Type;

			// Обновляем текстовые данные и цены в зависимости от выбранного товара
			switch (theType)
			{
				case itemTypes.SANDWICH:
					items[i].text = "SANDWICH";
					// The int cast truncates after the RATIONER scaling: a hunger value of 25 with
					// a multiplier of 1.5 is printed as 37.
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.SANDWICH_HUNGER * ratBoost) + " Hunger";
					itemPrice = sandwichPrice;
					theSprite = sandwichSprite;
					break;

				case itemTypes.FISH_N_CHIPS:
					items[i].text = "FISH N' CHIPS";
					// Only the hunger part is scaled by ratBoost. The hygiene drain is printed as
					// InventoryManager holds it, and buyItem applies that same value when the dish
					// is eaten on purchase.
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.FISH_HUNGER * ratBoost) + " Hunger & drains " + InventoryManager.FISH_HYGIENE + " hygiene";
					itemPrice = fishnchipsPrice;
					theSprite = fishnchipsSprite;
					break;

				case itemTypes.SANITARIES:
					items[i].text = "SANITARIES";
					itemDescriptions[i].text = "Take care of periods";
					itemPrice = sanitariesPrice;
					theSprite = sanitariesSprite;
					break;

				case itemTypes.JUICE:
					// The HEALTHY perk adds 1 to the happiness printed for juice.
					if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEALTHY)) theBoost = 1;
					items[i].text = "JUICE";
					itemDescriptions[i].text = "Restores " + (InventoryManager.JUICE_HAPPINESS + theBoost) + " happiness";
					itemPrice = juicePrice;
					theSprite = juiceSprite;
					break;

				case itemTypes.PEP_DRINK:
					items[i].text = "PEP DRINK";
					itemDescriptions[i].text = "Reduces effects of illness for 2 days";
					itemPrice = pepdrinkPrice;
					theSprite = pepdrinkSprite;
					break;

				case itemTypes.MATCHES:
					items[i].text = "MATCHES";
					itemDescriptions[i].text = "Start trash fires instantly";
					itemPrice = matchesPrice;
					theSprite = matchesSprite;
					break;

				case itemTypes.HEADBAND:
					items[i].text = "HEADBAND";
					itemDescriptions[i].text = "Reduces hygiene decay when working or studying";
					itemPrice = headbandPrice;
					theSprite = headbandSprite;
					break;

				case itemTypes.SODA:
					items[i].text = "SODA";
					itemDescriptions[i].text = "Restores " + InventoryManager.SODA_HAPPINESS + " Happiness if not hungry & drains " + InventoryManager.SODA_HUNGER + " Hunger";
					itemPrice = sodaPrice;
					theSprite = sodaSprite;
					break;

				case itemTypes.SAUSAGEROLL:
					items[i].text = "SAUSAGE ROLL";
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.SROLL_HUNGER * ratBoost) + " Hunger";
					itemPrice = sausagePrice;
					theSprite = sausageSprite;
					break;

				case itemTypes.FRUIT:
					int fruitBoost = 0;
					if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEALTHY)) fruitBoost = 5;
					items[i].text = "FRUIT";
					// The HEALTHY bonus of 5 is added before the RATIONER scaling. buyItem uses
					// the same order when fruit is eaten on purchase.
					itemDescriptions[i].text = "Restores " + (int)((InventoryManager.FRUIT_HUNGER + fruitBoost) * ratBoost) + " Hunger & 1 Happiness";
					itemPrice = fruitPrice;
					theSprite = fruitSprite;
					break;

				case itemTypes.CRISPS:
					items[i].text = "CRISPS";
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.CRISPS_HUNGER * ratBoost) + " Hunger";
					itemPrice = crispsPrice;
					theSprite = crispsSprite;
					break;

				case itemTypes.MEALDEAL:
					items[i].text = "MEAL DEAL";
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.MEALDEAL_HUNGER * ratBoost) + " Hunger";
					itemPrice = mealdealPrice;
					theSprite = mealdealSprite;
					break;

				case itemTypes.DOGFOOD:
					items[i].text = "DOG FOOD";
					itemDescriptions[i].text = "Full Dog Hunger";
					itemPrice = dogfoodPrice;
					theSprite = dogfoodSprite;
					break;

				case itemTypes.BEER:
					items[i].text = "BEER";
					// theBoost is reset to 0 here. DOPAMINE_DISORDER (5) is checked after
					// NEED_TO_FORGET (4), so it wins when both apply, and ALC_TOLERANCE swaps the
					// base happiness for the tolerance value.
					theBoost = 0;
					if (MaladyManager.instance.HasMalady(MaladyTypes.NEED_TO_FORGET)) theBoost = 4;
					if (MaladyManager.instance.HasMalady(MaladyTypes.DOPAMINE_DISORDER)) theBoost = 5;
					if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_TOLERANCE)) itemDescriptions[i].text = "Restores " + (InventoryManager.BEER_HAPPINESS_TOLERANCE + theBoost).ToString() + " Happiness";
					else itemDescriptions[i].text = "Restores " + (InventoryManager.BEER_HAPPINESS + theBoost).ToString() + " Happiness";
					itemPrice = beerPrice;
					theSprite = beerSprite;
					break;

				case itemTypes.DEODORANT:
					items[i].text = "DEODORANT";
					itemDescriptions[i].text = "Full Hygiene for two days";
					itemPrice = deodorantPrice;
					theSprite = deoderantSprite;
					break;

				case itemTypes.LIGHTER:
					items[i].text = "LIGHTER";
					itemDescriptions[i].text = "Create trash fires to stay warm. 3 Uses";
					itemPrice = lighterPrice;
					theSprite = lighterSprite;
					break;

				case itemTypes.CIGARETTES:
					items[i].text = "CIGARETTES";
					// DOPAMINE_DISORDER raises the happiness printed for cigarettes by 5.
					if (MaladyManager.instance.HasMalady(MaladyTypes.DOPAMINE_DISORDER)) theBoost = 5;
					itemDescriptions[i].text = "Restores " + (InventoryManager.CIG_HAPPINESS + theBoost).ToString() + " Happiness";
					itemPrice = cigPrice;
					theSprite = cigarettesSprite;
					break;

				case itemTypes.NEWCLOTHES:
					items[i].text = "SMART SHIRT";
					itemDescriptions[i].text = "Increased Job Success";
					itemPrice = clothesPrice;
					theSprite = newclothesSprite;
					break;

				case itemTypes.BANDANA:
					items[i].text = "BANDANA";
					itemDescriptions[i].text = "You get an extra warning before being moved by police";
					itemPrice = bandanaPrice;
					theSprite = bandanaSprite;
					break;

				case itemTypes.CANE:
					items[i].text = "CANE";
					itemDescriptions[i].text = "Improves walk speed when injured";
					itemPrice = canePrice;
					theSprite = caneSprite;
					break;

				case itemTypes.SPARE_TOP:
					items[i].text = "SPARE TOP";
					itemDescriptions[i].text = "It takes longer for clothes to become dirty";
					itemPrice = spareTopPrice;
					theSprite = spareTopSprite;
					break;

				case itemTypes.SHAWL:
					items[i].text = "SHAWL";
					itemDescriptions[i].text = "Increased cash from begging for each malady you have";
					itemPrice = shawlPrice;
					theSprite = shawlSprite;
					break;

				case itemTypes.SLEEPINGBAG:
					items[i].text = "SLEEPING BAG";
					itemDescriptions[i].text = "Better Sleep";
					itemPrice = sleepingBagPrice;
					theSprite = sleepingbagSprite;
					break;

				case itemTypes.GUITAR:
					items[i].text = "GUITAR";
					itemDescriptions[i].text = "Earn extra cash by busking";
					itemPrice = guitarPrice;
					theSprite = guitarSprite;
					break;

				case itemTypes.BIGGERBAG:
					items[i].text = "BIGGER BAG";
					itemDescriptions[i].text = "Carry more scrap";
					itemPrice = biggerBagPrice;
					theSprite = biggerBagSprite;
					break;

				case itemTypes.BUSPASS:
					items[i].text = "BUS PASS";
					itemDescriptions[i].text = "Free bus rides";
					itemPrice = busPassPrice;
					theSprite = busPassSprite;
					break;

				case itemTypes.CHOCOLATE:
					items[i].text = "CHOCOLATE";
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.CHOCOLATE_HUNGER * ratBoost) + " Hunger & " + InventoryManager.CHOCOLATE_HAPPINESS + " Happiness";
					itemPrice = chocolatePrice;
					theSprite = chocolateSprite;
					break;

				case itemTypes.COFFEE:
					items[i].text = "COFFEE";
					itemDescriptions[i].text = "Increases speed for 1 day";
					itemPrice = coffeePrice;
					theSprite = coffeeSprite;
					break;

				case itemTypes.GLOVES:
					items[i].text = "THICK GLOVES";
					itemDescriptions[i].text = "50% chance to lose no hygiene when searching trash";
					itemPrice = glovesPrice;
					theSprite = glovesSprite;
					break;

				case itemTypes.GUITARPICK:
					items[i].text = "GUITAR PICK";
					itemDescriptions[i].text = "Busking multipliers increase faster";
					itemPrice = guitarPickPrice;
					theSprite = guitarPickSprite;
					break;

				case itemTypes.HAT:
					items[i].text = "HAT";
					itemDescriptions[i].text = "Reduces negative effects from weather";
					itemPrice = hatPrice;
					theSprite = hatSprite;
					break;

				case itemTypes.HOTDOG:
					items[i].text = "HOTDOG";
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.HOTDOG_HUNGER * ratBoost) + " Hunger";
					itemPrice = hotdogPrice;
					theSprite = hotdogSprite;
					break;

				case itemTypes.NEWSHOES:
					items[i].text = "NEW SHOES";
					itemDescriptions[i].text = "Increases speed";
					itemPrice = newShoesPrice;
					theSprite = newShoesSprite;
					break;

				case itemTypes.PILLS:
					items[i].text = "PILLS";
					itemDescriptions[i].text = "Prevents illness for 1 day";
					itemPrice = pillsPrice;
					theSprite = pillsSprite;
					break;

				case itemTypes.READINGGLASSES:
					items[i].text = "SPECTACLES";
					itemDescriptions[i].text = "Increases study gains";
					itemPrice = readingGlassesPrice;
					theSprite = readingGlassesSprite;
					break;

				case itemTypes.SANITIZER:
					items[i].text = "HAND SANITISER";
					itemDescriptions[i].text = "Negates the next 5 actions that would decrease hygiene.";
					itemPrice = sanitizerPrice;
					theSprite = sanitizerSprite;
					break;

				case itemTypes.SCRATCHCARD:
					items[i].text = "SCRATCHCARD";
					itemDescriptions[i].text = "Gamble for cash, losing costs happiness";
					itemPrice = scratchcardPrice;
					theSprite = scratchcardSprite;
					break;

				case itemTypes.SOAP:
					items[i].text = "SOAP";
					itemDescriptions[i].text = "Your hygiene no longer decays within 6 hours of washing";
					itemPrice = soapPrice;
					theSprite = soapSprite;
					break;

				case itemTypes.TENT:
					items[i].text = "TENT";
					itemDescriptions[i].text = "Much safer rough sleeping";
					itemPrice = tentPrice;
					theSprite = tentSprite;
					break;

				case itemTypes.TEXTBOOK:
					items[i].text = "TEXTBOOK";
					itemDescriptions[i].text = "Once per day, study anywhere";
					itemPrice = textbookPrice;
					theSprite = textbookSprite;
					break;

				case itemTypes.TIE:
					items[i].text = "TIE";
					itemDescriptions[i].text = "Increased job success";
					itemPrice = tiePrice;
					theSprite = tieSprite;
					break;

				case itemTypes.WINTERCOAT:
					items[i].text = "WINTER COAT";
					itemDescriptions[i].text = "Drastically reduces the effects of weather";
					itemPrice = winterCoatPrice;
					theSprite = winterCoatSprite;
					break;

				case itemTypes.BLANKET:
					items[i].text = "BLANKET";
					itemDescriptions[i].text = "Prevents illness when sleeping outside during winter";
					itemPrice = blanketPrice;
					theSprite = blanketSprite;
					break;

				case itemTypes.BURGER:
					items[i].text = "BURGER";
					// The burger figure is printed straight from InventoryManager, without the
					// RATIONER scaling and int cast the other hunger texts use.
					itemDescriptions[i].text = "Restores " + InventoryManager.BURGER_HUNGER + " Hunger";
					itemPrice = burgerPrice;
					theSprite = burgerSprite;
					break;

				case itemTypes.LITTERPICKER:
					items[i].text = "LITTER-PICKER";
					itemDescriptions[i].text = "Lose less hygiene when searching trash & better finds";
					itemPrice = litterPickerPrice;
					theSprite = litterPickerSprite;
					break;

				case itemTypes.NOVEL:
					items[i].text = "NOVEL";
					itemDescriptions[i].text = "Read once per day to gain a little study & happiness";
					itemPrice = novelPrice;
					theSprite = novelSprite;
					break;

				case itemTypes.SCARF:
					items[i].text = "SCARF";
					itemDescriptions[i].text = "Stay warmed for longer after being indoors";
					itemPrice = scarfPrice;
					theSprite = scarfSprite;
					break;

				case itemTypes.VITAMINS:
					items[i].text = "VITAMINS";
					itemDescriptions[i].text = "Negates the next time you become ill";
					itemPrice = vitaminsPrice;
					theSprite = vitaminsSprite;
					break;

				case itemTypes.HOT_CHOC:
					items[i].text = "HOT CHOCOLATE";
					itemDescriptions[i].text = "Warming - Restores " + InventoryManager.HOT_CHOC_HAPPINESS + " Happiness";
					itemPrice = hotChocPrice;
					theSprite = hotChocolateSprite;
					break;

				case itemTypes.TOOTHBRUSH:
					items[i].text = "TOOTHBRUSH";
					itemDescriptions[i].text = "Gain hygiene when using shelters";
					itemPrice = toothbrushPrice;
					theSprite = toothbrushSprite;
					break;

				case itemTypes.PILLOW:
					items[i].text = "PILLOW";
					itemDescriptions[i].text = "Gain happiness when using shelters";
					itemPrice = pillowPrice;
					theSprite = pillowSprite;
					break;

				case itemTypes.MOBILE_PHONE:
					items[i].text = "MOBILE PHONE";
					itemDescriptions[i].text = "A very useful item - costs to use";
					itemPrice = mobilePrice;
					theSprite = mobileSprite;
					break;

				case itemTypes.CAKE:
					items[i].text = "CAKE";
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.CAKE_HUNGER * ratBoost) + " Hunger & " + InventoryManager.CAKE_HAPPINESS + " happiness";
					itemPrice = cakePrice;
					theSprite = cakeSprite;
					break;

				case itemTypes.SECURE_BAG:
					items[i].text = "SECURE BAG";
					itemDescriptions[i].text = "Greatly reduces chances of pests in the night";
					itemPrice = secureBagPrice;
					theSprite = secureBagSprite;
					break;

				case itemTypes.LIBRARY_CARD:
					items[i].text = "LIBRARY CARD";
					itemDescriptions[i].text = "Enhances Libraries";
					itemPrice = libraryCardPrice;
					theSprite = libraryCardSprite;
					break;

				case itemTypes.BOOKMARK:
					items[i].text = "BOOKMARK";
					itemDescriptions[i].text = "Less study drain";
					itemPrice = bookmarkPrice;
					theSprite = BookmarkSprite;
					break;

				case itemTypes.BREAD_LOAF:
					items[i].text = "PLAIN BREAD";
					// Bread prints both constants as they are, again without RATIONER scaling.
					itemDescriptions[i].text = InventoryManager.BREAD_HUNGER + " Hunger, " + InventoryManager.BREAD_HAPPINESS + " Happiness";
					itemPrice = breadLoafPrice;
					theSprite = breadloafSprite;
					break;

				case itemTypes.DOG_COLLAR:
					items[i].text = "DOG COLLAR";
					itemDescriptions[i].text = "Dog hunger decays slower";
					itemPrice = dogCollarPrice;
					theSprite = dogCollarSprite;
					break;

				case itemTypes.ENERGY_DRINK:
					items[i].text = "ENERGY DRINK";
					itemDescriptions[i].text = "Increased walk speed for 2 days";
					itemPrice = energyDrinkPrice;
					theSprite = energyDrinkSprite;
					break;

				case itemTypes.FINGERLESS_GLOVES:
					items[i].text = "FINGERLESS GLOVES";
					itemDescriptions[i].text = "Increased steal success rate";
					itemPrice = fingerlessGlovesPrice;
					theSprite = fingerlessGlovesSprite;
					break;

				case itemTypes.FRESH_SOCKS:
					items[i].text = "FRESH SOCKS";
					itemDescriptions[i].text = "Hygiene decays slower";
					itemPrice = freshSocksPrice;
					theSprite = freshSocksSprite;
					break;

				case itemTypes.SALAD:
					int saladBoost = 0;
					// The HEALTHY bonus of 10 goes in before the RATIONER scaling, the same order
					// buyItem uses when salad is eaten on purchase.
					if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEALTHY)) saladBoost = 10;
					items[i].text = "SALAD";
					itemDescriptions[i].text = "Restores " + (int)((InventoryManager.SALAD_HUNGER + saladBoost) * ratBoost) + " Hunger & " + InventoryManager.SALAD_HAPPINESS + " Happiness";
					itemPrice = saladPrice;
					theSprite = saladSprite;
					break;

				case itemTypes.SHADES:
					items[i].text = "SHADES";
					itemDescriptions[i].text = "Reduces crime levels";
					itemPrice = shadesPrice;
					theSprite = shadesSprite;
					break;

				case itemTypes.SPIRITS:
					items[i].text = "SPIRITS";
					// Spirits follow the same boost rules as BEER: reset to 0, 4 for
					// NEED_TO_FORGET, 5 for DOPAMINE_DISORDER, and the tolerance base with
					// ALC_TOLERANCE.
					theBoost = 0;
					if (MaladyManager.instance.HasMalady(MaladyTypes.NEED_TO_FORGET)) theBoost = 4;
					if (MaladyManager.instance.HasMalady(MaladyTypes.DOPAMINE_DISORDER)) theBoost = 5;
					if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_TOLERANCE)) itemDescriptions[i].text = "Addictive & Restores " + (InventoryManager.SPIRITS_HAPPINESS_TOLERANCE + theBoost) + " Happiness";
					else itemDescriptions[i].text = "Addictive & Restores " + (InventoryManager.SPIRITS_HAPPINESS + theBoost) + " Happiness";

					itemPrice = spiritsPrice;
					theSprite = spiritsprite;
					break;

				case itemTypes.SWEATER:
					items[i].text = "SWEATER";
					itemDescriptions[i].text = "First warm-up each day is more effective";
					itemPrice = sweaterPrice;
					theSprite = sweaterSprite;
					break;

				case itemTypes.UMBRELLA:
					items[i].text = "UMBRELLA";
					itemDescriptions[i].text = "Rain immunity";
					itemPrice = umbrellaPrice;
					theSprite = umbrellaSprite;
					break;

				case itemTypes.FLASK:
					items[i].text = "FLASK";
					itemDescriptions[i].text = "Copies the effects of your last drink";
					itemPrice = flaskPrice;
					theSprite = flaskSprite;
					break;

				case itemTypes.BIN_LINERS:
					items[i].text = "TRASH BAGS";
					itemDescriptions[i].text = "Increases scrap value and carrying capacity until you recycle";
					itemPrice = trashBagPrice;
					theSprite = trashBagsSprite;
					break;

				case itemTypes.MARKER_PEN:
					items[i].text = "MARKER PEN";
					itemDescriptions[i].text = "Create signs from scrap";
					itemPrice = markerPenPrice;
					theSprite = markerPenSprite;
					break;

				case itemTypes.UNDERWEAR:
					items[i].text = "FRESH UNDERWEAR";
					itemDescriptions[i].text = "Hygiene items are more effective";
					itemPrice = underwearPrice;
					theSprite = underwearSprite;
					break;

				case itemTypes.WET_WIPES:
					items[i].text = "WET WIPES";
					itemDescriptions[i].text = "Increases hygiene";
					itemPrice = wetWipesPrice;
					theSprite = wetWipesSprite;
					break;

				case itemTypes.NECKERCHIEF:
					items[i].text = "NECKERCHIEF";
					itemDescriptions[i].text = "Chance of no crime increase when caught by police";
					itemPrice = neckerchiefPrice;
					theSprite = neckerchiefSprite;
					break;

				case itemTypes.WALLET:
					items[i].text = "WALLET";
					itemDescriptions[i].text = "May keep some money safe when mugged";
					itemPrice = walletPrice;
					theSprite = walletSprite;
					break;

				case itemTypes.WATERPROOF_TROUSERS:
					items[i].text = "WATERPROOF TROUSERS";
					itemDescriptions[i].text = "Improved walk speed in bad weather";
					itemPrice = waterproofTrousersPrice;
					theSprite = waterproofTrousersSprite;
					break;

				case itemTypes.WRIST_WATCH:
					items[i].text = "WRIST WATCH";
					itemDescriptions[i].text = "Wake up an hour earlier";
					itemPrice = wristWatchPrice;
					theSprite = wristWatchSprite;
					break;

				case itemTypes.MAGAZINE:
					items[i].text = "MAGAZINE";
					itemDescriptions[i].text = "Randomly gives happiness, study or other effects";
					itemPrice = magazinePrice;
					theSprite = magazineSprite;
					break;

				case itemTypes.SNACK_BAR:
					items[i].text = "SNACK BAR";
					itemDescriptions[i].text = "Restores " + (int)(InventoryManager.SNACK_BAR_HUNGER * ratBoost) + " Hunger";
					itemPrice = snackBarPrice;
					theSprite = snackBarSprite;
					break;
			}


			// Установка цены и спрайта по номеру слота
			if (i == 1)
			{
				// Each slot stores its price before inflation, takes the chosen sprite, and gets
				// premiumColour as its background when InventoryManager marks the converted type
				// permanent. The checks after the loop read that background colour back.
				price2 = itemPrice;
				item2Icon.sprite = theSprite;
				if (InventoryManager.instance.IsItemPermanent(InventoryManager.instance.ConvertToInventoyItemType(item2Type)))
					item2Background.color = premiumColour;
				else item2Background.color = nonPremiumColour;
			}

			else if (i == 2)
			{
				price3 = itemPrice;
				item3Icon.sprite = theSprite;
				if (InventoryManager.instance.IsItemPermanent(InventoryManager.instance.ConvertToInventoyItemType(item3Type)))
					item3Background.color = premiumColour;
				else
					item3Background.color = nonPremiumColour;
			}

			else
			{
				price1 = itemPrice;
				item1Icon.sprite = theSprite;
				if (InventoryManager.instance.IsItemPermanent(InventoryManager.instance.ConvertToInventoyItemType(item1Type)))
					item1Background.color = premiumColour;
				else item1Background.color = nonPremiumColour;
			}

		}

		// Inflation is applied once, after the loop, so price1 to price3 end up as shelf prices. A
		// base of 2.00 at level 2 becomes 2.40, which SetupSelection prints as £2.40.
		price1 = price1 * infMult;
		price2 = price2 * infMult;
		price3 = price3 * infMult;
		items[0].text = items[0].text.ToUpper();
		items[1].text = items[1].text.ToUpper();
		items[2].text = items[2].text.ToUpper();

		// Обработка отображения кнопок и аниматоров
		if (item1Background.color == premiumColour) {
			// A slot counts as premium exactly when its background equals premiumColour. Its
			// animator then runs and its button takes PremiumButtonColor; otherwise the animator
			// stops and the grey button colour returns.
			item1Anim.enabled = true;
			Button1Image.color = PremiumButtonColor;
		}
		else {
			item1Anim.enabled = false;
			Button1Image.color = theNonPremiumButtonColor;
		}

		if (item2Background.color == premiumColour) {
			item2Anim.enabled = true;
			Button2Image.color = PremiumButtonColor;
		}
		else {
			item2Anim.enabled = false;
			Button2Image.color = theNonPremiumButtonColor;
		}

		if (item3Background.color == premiumColour) {
			item3Anim.enabled = true;
			Button3Image.color = PremiumButtonColor;
		}
		else {
			item3Anim.enabled = false;
			Button3Image.color = theNonPremiumButtonColor;
		}

		// Обновление внешнего вида кнопок
		ColorBlock colorBlock = button1.colors;
		// Only normalColor is copied, with alpha forced to 1 so the button is opaque even when the
		// image colour is see-through. disabledColor keeps what Start or OnEnable last set.
		colorBlock.normalColor = new Color(Button1Image.color.r, Button1Image.color.g, Button1Image.color.b, 1f);
		button1.colors = colorBlock;
		colorBlock = button2.colors;
		colorBlock.normalColor = new Color(Button2Image.color.r, Button2Image.color.g, Button2Image.color.b, 1f);
		button2.colors = colorBlock;
		colorBlock = button3.colors;
		colorBlock.normalColor = new Color(Button3Image.color.r, Button3Image.color.g, Button3Image.color.b, 1f);
		button3.colors = colorBlock;
	}

	// Обработка выбора конкретного товара
	public void DoSelection(int selection)
	{
		// selection is 0, 1 or 2 for a slot; any other value, usually -1, takes SetupSelection's
		// default branch. SetupSelection must run first, because UpdatePriceTexts may then
		// override the buy button, the price colour and the price text it set.
		currentSelection = selection;
		SetupSelection();
		UpdatePriceTexts();
	}

	// Обработка выбранного товара (например, вывод информации о нём)
	void SetupSelection()
	{
		switch (currentSelection)
		{
			// Any value other than 0 to 2 ends up here. The selector is parked at 99999 to move it
			// off screen instead of disabling it, and the item name text is switched off.
			default:
				itemDescriptionText.text = "Select an item";
				itemPriceText.text = "";
				itemSelector.transform.position = new Vector3(99999, 99999, 9999);
				buyButton.SetActive(false);
				stealButton.SetActive(false);
				itemNameText.enabled = false;
				break;
			case 0:
				buyButton.SetActive(true);
				stealButton.SetActive(true);
				itemNameText.enabled = true;
				itemDescriptionText.text = itemDescriptions[currentSelection].text;
				itemNameText.text = items[currentSelection].text;
				// price1 already includes inflation from setTexts. F2 prints two decimals, so 1.65
				// shows as £1.65. UpdatePriceTexts may replace this with FREE when a food stamp
				// applies.
				itemPriceText.text = "£" + price1.ToString("F2");
				itemSelector.transform.position = button1.transform.position;
				break;
			case 1:
				buyButton.SetActive(true);
				stealButton.SetActive(true);
				itemNameText.enabled = true;
				itemDescriptionText.text = itemDescriptions[currentSelection].text;
				itemPriceText.text = "£" + price2.ToString("F2");
				itemNameText.text = items[currentSelection].text;
				itemSelector.transform.position = button2.transform.position;
				break;
			case 2:
				buyButton.SetActive(true);
				stealButton.SetActive(true);
				itemNameText.enabled = true;
				itemDescriptionText.text = itemDescriptions[currentSelection].text;
				itemPriceText.text = "£" + price3.ToString("F2");
				itemNameText.text = items[currentSelection].text;
				itemSelector.transform.position = button3.transform.position;
				break;
		}
	}

	// Кража выбранного товара
	public void StealItemNew()
	{
		// With no slot selected, no case matches and nothing is attempted. DoSelection then reads
		// currentSelection again. leaveButton sets it to -1 after a failed steal, and
		// updateShopList does the same after a permanent item, so both cases end with the
		// selection cleared.
		switch (currentSelection)
		{
			case 0: buyItem(item1Type, true); break;
			case 1: buyItem(item2Type, true); break;
			case 2: buyItem(item3Type, true); break;
		}
		DoSelection(currentSelection);
	}

	// Новая покупка товара (без кражи)
	public void buyItemNew()
	{
		// Works the same way as StealItemNew but pays instead of stealing. It also refreshes the
		// selection display afterwards, which buyItem1 to buyItem3 do not.
		switch (currentSelection)
		{
			case 0: buyItem(item1Type, false); break;
			case 1: buyItem(item2Type, false); break;
			case 2: buyItem(item3Type, false); break;
		}
		DoSelection(currentSelection);
	}

	// Метод покупки или кражи товара
	public void buyItem(itemTypes theTypes, bool stealing = false)
	{
		// Once any steal has been attempted, hasStolen blocks purchases as well as further steals.
		// Nothing in this class sets it back to false.
		if (hasStolen) return;

		// Проверяем, можно ли использовать продовольственный штамп
		float infMult = 1f;
		// A held food stamp replaces payment for food. One stamp is removed and the item goes into
		// the inventory, with no cash check, no auto-eat and no change to boughtPermItem. A steal
		// never uses a stamp.
		if (InventoryManager.instance.GetItemCount(ITEM_TYPES.FOOD_STAMP) > 0 && InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(theTypes)) && stealing == false)
		{
			InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.FOOD_STAMP, 1);
			InventoryManager.instance.AddItemToInventory(InventoryManager.instance.ConvertToInventoyItemType(theTypes), 1);
			MusicManager.theMusicManager.DoSFX(eatClip);
			UpdatePriceTexts();
			return;
		}

		// Учитываем влияние инфляции
		switch (GovEvent.instance.GetEventLevel(GovEvent.TYPE.INFLATION))
		{
			// Levels 0 to 3 map to 1, 1.1, 1.2 and 1.35, and any other level leaves 1. The charge
			// is always the base price field times this factor, worked out here rather than read
			// from price1 to price3.
			case 0: infMult = 1f; break;
			case 1: infMult = 1.1f; break;
			case 2: infMult = 1.2f; break;
			case 3: infMult = 1.35f; break;
		}

		// Определяем шанс кражи
		float theStealChance = 0f;
		// The slot is found by comparing the type with the types on display, which
		// GenerateShopLists keeps distinct. A type that is not in any slot starts from a chance of
		// 0.
		if (theTypes == item1Type) theStealChance = item1StealChance;
		else if (theTypes == item2Type) theStealChance = item2StealChance;
		else if (theTypes == item3Type) theStealChance = item3StealChance;

		// Nine points are added on top of the chance SetTextForSteal stored and displayed. With a
		// stored 21.6, the roll on 0 to 99 succeeds below 30.6, that is for 0 to 30, or 31 times
		// in 100.
		theStealChance += 9;
		// The flag is cleared before the switch, so only this purchase decides whether the
		// permanent-item refresh at the end runs.
		boughtPermItem = false;

		// Множитель голода для рацио
		float ratBoost = 1;
		// The same RATIONER factor as in setTexts, so a food eaten on purchase restores what its
		// description printed.
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.RATIONER))
			ratBoost = GameManager.rationerHungerMultiplier;

		// Основная логика покупки или кражи в зависимости от типа товара
		switch (theTypes)
		{

			#region Бутерброд
			// Buying needs cash of at least the inflated price. With too little cash and no steal,
			// no branch runs and the method only redraws the price texts at the end.
			case itemTypes.SANDWICH:
				// Покупка бутерброда
				if (Tramp.cashAmount >= sandwichPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-sandwichPrice * infMult);

					// With auto-eat on, the sandwich is eaten on purchase only when the full
					// unscaled hunger gain fits under 100. If SANDWICH_HUNGER were 30, hunger 69
					// would eat at once while 70 would go to the inventory. The amount actually
					// added uses the RATIONER-scaled value.
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.SANDWICH_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)((InventoryManager.SANDWICH_HUNGER * ratBoost)));
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANDWICH, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
				}
				else if (stealing)
				{
					// hasStolen is set before the roll, so even a successful steal ends stealing
					// and buying in this menu.
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANDWICH, 1);
						// The SNEAKY perk gives a 30% chance of a second copy on a successful
						// steal. Only the food cases carry this extra roll.
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANDWICH, 1);
						// stealAttemptCount counts successful steals in a row. SetTextForSteal
						// divides the next displayed chance by a factor that grows with it, and a
						// failure resets it to 0.
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						// A failed steal shows the fail popup and closes the shop through
						// leaveButton.
						leaveButton();
					}
				}
				break;
			#endregion

			#region Фиш энд чипс
			case itemTypes.FISH_N_CHIPS:
				// Покупка фиш-энд-чипс
				if (Tramp.cashAmount >= fishnchipsPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-fishnchipsPrice * infMult);

					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.FISH_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)(InventoryManager.FISH_HUNGER * ratBoost));
						// Fish and chips eaten on purchase also applies FISH_HYGIENE through
						// changeHygiene, matching the drain in its description.
						Tramp.theTramp.changeHygiene(InventoryManager.FISH_HYGIENE);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FISH_N_CHIPS, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FISH_N_CHIPS, 1);
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FISH_N_CHIPS, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Сосисочный рулет
			case itemTypes.SAUSAGEROLL:
				// Покупка сосисочного рулета
				if (Tramp.cashAmount >= sausagePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-sausagePrice * infMult);

					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.SROLL_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)(InventoryManager.SROLL_HUNGER * ratBoost));
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SAUSAGEROLL, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SAUSAGEROLL, 1);
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SAUSAGEROLL, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Фрукт
			case itemTypes.FRUIT:
				// Покупка фрукта
				if (Tramp.cashAmount >= fruitPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-fruitPrice * infMult);

					// The HEALTHY bonus and RATIONER scaling follow the same order as the fruit
					// description. FRUIT_HAPPINESS is added on top.
					if (Tramp.theTramp.hunger < 100 - InventoryManager.FRUIT_HUNGER && PauseMenu.AutoEatOn == true)
					{
						int fruitBoost = 0;
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEALTHY)) fruitBoost = 5;
						Tramp.theTramp.changeHunger((int)((InventoryManager.FRUIT_HUNGER + fruitBoost) * ratBoost));
						Tramp.theTramp.changeHappiness(InventoryManager.FRUIT_HAPPINESS);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FRUIT, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FRUIT, 1);
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FRUIT, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Чипсы
			case itemTypes.CRISPS:
				// Покупка чипсов
				if (Tramp.cashAmount >= crispsPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-crispsPrice * infMult);
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.CRISPS_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)(InventoryManager.CRISPS_HUNGER * ratBoost));
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CRISPS, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CRISPS, 1);
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CRISPS, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Комплексный обед
			case itemTypes.MEALDEAL:
				// Покупка комплексного обеда
				if (Tramp.cashAmount >= mealdealPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-mealdealPrice * infMult);
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.MEALDEAL_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)(InventoryManager.MEALDEAL_HUNGER * ratBoost));
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MEALDEAL, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MEALDEAL, 1);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MEALDEAL, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Корм для собак
			case itemTypes.DOGFOOD:
				// Покупка корма для собак
				if (Tramp.cashAmount >= dogfoodPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-dogfoodPrice * infMult);
					// Dog food is fed at once only with auto-eat on and dogHunger below 30,
					// through changeDogHunger(100). Otherwise it goes to the inventory, whatever
					// the dog's hunger.
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.dogHunger < 30)
					{
						Tramp.theTramp.changeDogHunger(100);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DOGFOOD, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DOGFOOD, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DOGFOOD, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Пиво
			case itemTypes.BEER:
				// Покупка пива
				if (Tramp.cashAmount >= beerPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-beerPrice * infMult);
					// Beer is never drunk on purchase; it always goes into the inventory, with the
					// eat sound.
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BEER, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BEER, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Дезодорант
			case itemTypes.DEODORANT:
				// Покупка дезодоранта
				if (Tramp.cashAmount >= deodorantPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-deodorantPrice * infMult);
					// Items that are neither food nor permanent go straight to the inventory and
					// leave boughtPermItem false, so no shop refresh follows.
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DEODORANT, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DEODORANT, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Гигиенические средства
			case itemTypes.SANITARIES:
				// Покупка санитарных принадлежностей
				if (Tramp.cashAmount >= sanitariesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-sanitariesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANITARIES, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANITARIES, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Спички
			case itemTypes.MATCHES:
				// Покупка спичек
				if (Tramp.cashAmount >= matchesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-matchesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MATCHES, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MATCHES, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Бодрящий напиток
			case itemTypes.PEP_DRINK:
				// Покупка бодрящего напитка
				if (Tramp.cashAmount >= pepdrinkPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-pepdrinkPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PEP_DRINK, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PEP_DRINK, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Сок
			case itemTypes.JUICE:
				// Покупка сока
				if (Tramp.cashAmount >= juicePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-juicePrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.JUICE, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.JUICE, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Зажигалка
			case itemTypes.LIGHTER:
				// Покупка зажигалок
				if (Tramp.cashAmount >= lighterPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-lighterPrice * infMult);
					// Each purchase or successful steal adds three lighters, matching the "3 Uses"
					// description.
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LIGHTER, 3);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LIGHTER, 3);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Сигареты
			case itemTypes.CIGARETTES:
				// Покупка сигарет
				if (Tramp.cashAmount >= cigPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-cigPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CIGARETTES, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CIGARETTES, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Новые рубашки
			case itemTypes.NEWCLOTHES:
				// Покупка новых рубашек
				if (Tramp.cashAmount >= clothesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-clothesPrice * infMult);
					// Besides the inventory entry, buying sets Tramp.hasNewClothes. boughtPermItem
					// makes the end of the method re-roll this and every matching shop's third
					// slot.
					Tramp.hasNewClothes = true;
					MusicManager.theMusicManager.DoSFX(eatClip);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NEWCLOTHES, 1);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						stealAttemptCount++;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NEWCLOTHES, 1);
						boughtPermItem = true;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Повязка на голову
			case itemTypes.HEADBAND:
				// Покупка повязки на голову
				if (Tramp.cashAmount >= headbandPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-headbandPrice * infMult);
					MusicManager.theMusicManager.DoSFX(eatClip);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HEADBAND, 1);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						stealAttemptCount++;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HEADBAND, 1);
						boughtPermItem = true;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Мешок для сна
			case itemTypes.SLEEPINGBAG:
				// Покупка мешка для сна
				if (Tramp.cashAmount >= sleepingBagPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-sleepingBagPrice * infMult);
					// Like the shirt, buying the sleeping bag also sets a Tramp flag,
					// hasSleepingBag.
					Tramp.hasSleepingBag = true;
					MusicManager.theMusicManager.DoSFX(eatClip);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SLEEPINGBAG, 1);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						stealAttemptCount++;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SLEEPINGBAG, 1);
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Гитара
			case itemTypes.GUITAR:
				// Покупка гитары
				if (Tramp.cashAmount >= guitarPrice * infMult && InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITAR) < 1 && !stealing)
				{
					boughtPermItem = true;
					Tramp.theTramp.giveCash(-guitarPrice * infMult);
					Tramp.hasGuitar = true;
					MusicManager.theMusicManager.DoSFX(eatClip);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.GUITAR, 1);
				}
				else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITAR) < 1 && stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.GUITAR, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Больший мешок
			case itemTypes.BIGGERBAG:
				// Покупка большего мешка
				if (Tramp.cashAmount >= biggerBagPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-biggerBagPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BIGGERBAG, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BIGGERBAG, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Автобусный проездной
			case itemTypes.BUSPASS:
				// Покупка автобусного проездного
				if (Tramp.cashAmount >= busPassPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-busPassPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BUSPASS, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BUSPASS, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Шоколад
			case itemTypes.CHOCOLATE:
				// Покупка шоколада
				if (Tramp.cashAmount >= chocolatePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-chocolatePrice * infMult);
					MusicManager.theMusicManager.DoSFX(eatClip);
					// The sound plays before the auto-eat test, so chocolate plays it whether it
					// is eaten or stored.
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.CHOCOLATE_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)(InventoryManager.CHOCOLATE_HUNGER * ratBoost));
						Tramp.theTramp.changeHappiness(InventoryManager.CHOCOLATE_HAPPINESS);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CHOCOLATE, 1);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{

						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CHOCOLATE, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CHOCOLATE, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Кофе
			case itemTypes.COFFEE:
				// Покупка кофе
				if (Tramp.cashAmount >= coffeePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-coffeePrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.COFFEE, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.COFFEE, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Сода
			case itemTypes.SODA:
				// Покупка газировки
				if (Tramp.cashAmount >= sodaPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-sodaPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SODA, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SODA, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Доп.топ
			case itemTypes.SPARE_TOP:
				// Покупка доп.топа
				if (Tramp.cashAmount >= spareTopPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-spareTopPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SPARE_TOP, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SPARE_TOP, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Шаль
			case itemTypes.SHAWL:
				// Покупка шали
				if (Tramp.cashAmount >= shawlPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-shawlPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SHAWL, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SHAWL, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Бандана
			case itemTypes.BANDANA:
				// Покупка банданы
				if (Tramp.cashAmount >= bandanaPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-bandanaPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BANDANA, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BANDANA, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Трость
			case itemTypes.CANE:
				// Покупка трости
				if (Tramp.cashAmount >= canePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-canePrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CANE, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CANE, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Перчатки
			case itemTypes.GLOVES:
				// Покупка перчаток
				if (Tramp.cashAmount >= glovesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-glovesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.GLOVES, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.GLOVES, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Медиатор
			case itemTypes.GUITARPICK:
				// Покупка медиатора
				if (Tramp.cashAmount >= guitarPickPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-guitarPickPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.GUITARPICK, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.GUITARPICK, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Шапка
			case itemTypes.HAT:
				// Покупка шапки
				if (Tramp.cashAmount >= hatPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-hatPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HAT, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HAT, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Хотдог
			case itemTypes.HOTDOG:
				// Покупка хотдога
				if (Tramp.cashAmount >= hotdogPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-hotdogPrice * infMult);
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.HOTDOG_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)(InventoryManager.HOTDOG_HUNGER * ratBoost));
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HOTDOG, 1);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HOTDOG, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HOTDOG, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region новые ботинки
			case itemTypes.NEWSHOES:
				// Покупка новых ботинок
				if (Tramp.cashAmount >= newShoesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-newShoesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NEWSHOES, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NEWSHOES, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Таблетки
			case itemTypes.PILLS:
				// Покупка таблеток
				if (Tramp.cashAmount >= pillsPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-pillsPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PILLS, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PILLS, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region очки
			case itemTypes.READINGGLASSES:
				// Покупка очков
				if (Tramp.cashAmount >= readingGlassesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-readingGlassesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.READINGGLASSES, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.READINGGLASSES, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region санитайзер
			case itemTypes.SANITIZER:
				// Покупка санитайзера
				if (Tramp.cashAmount >= sanitizerPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-sanitizerPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANITIZER, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANITIZER, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Лотерейный билет
			case itemTypes.SCRATCHCARD:
				// Покупка лотерейных билетов
				if (Tramp.cashAmount >= scratchcardPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-scratchcardPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SCRATCHCARD, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SCRATCHCARD, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Мыло
			case itemTypes.SOAP:
				// Покупка мыла
				if (Tramp.cashAmount >= soapPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-soapPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SOAP, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SOAP, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Палатка
			case itemTypes.TENT:
				// Покупка палатки
				if (Tramp.cashAmount >= tentPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-tentPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TENT, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TENT, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Учебник
			case itemTypes.TEXTBOOK:
				// Покупка учебника
				if (Tramp.cashAmount >= textbookPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-textbookPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TEXTBOOK, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TEXTBOOK, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region галстук
			case itemTypes.TIE:
				// Покупка галстука
				if (Tramp.cashAmount >= tiePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-tiePrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TIE, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TIE, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Зимнее пальто
			case itemTypes.WINTERCOAT:
				// Покупка зимнего пальто
				if (Tramp.cashAmount >= winterCoatPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-winterCoatPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WINTERCOAT, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WINTERCOAT, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region одеяло
			case itemTypes.BLANKET:
				// Покупка пледа
				if (Tramp.cashAmount >= blanketPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-blanketPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BLANKET, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BLANKET, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region бургер
			case itemTypes.BURGER:
				// Покупка бургера
				if (Tramp.cashAmount >= burgerPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-burgerPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BURGER, 1);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BURGER, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BURGER, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Щипцы для мусора
			case itemTypes.LITTERPICKER:
				// Покупка щипцов для мусора
				if (Tramp.cashAmount >= litterPickerPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-litterPickerPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LITTER_PICKER, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LITTER_PICKER, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Роман
			case itemTypes.NOVEL:
				// Покупка романа
				if (Tramp.cashAmount >= novelPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-novelPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NOVEL, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NOVEL, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region шарф
			case itemTypes.SCARF:
				// Покупка шарфика
				if (Tramp.cashAmount >= scarfPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-scarfPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SCARF, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SCARF, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Витамины
			case itemTypes.VITAMINS:
				// Покупка витаминов
				if (Tramp.cashAmount >= vitaminsPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-vitaminsPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.VITAMINS, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.VITAMINS, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Горячий шоколад
			case itemTypes.HOT_CHOC:
				// Покупка горячего шоколада
				if (Tramp.cashAmount >= hotChocPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-hotChocPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HOT_CHOC, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HOT_CHOC, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Зубная щётка
			case itemTypes.TOOTHBRUSH:
				// Покупка зубной щетки
				if (Tramp.cashAmount >= toothbrushPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-toothbrushPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TOOTHBRUSH, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TOOTHBRUSH, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Подушка
			case itemTypes.PILLOW:
				// Покупка подушки
				if (Tramp.cashAmount >= pillowPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-pillowPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PILLOW, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PILLOW, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region телефон
			case itemTypes.MOBILE_PHONE:
				// Покупка мобильного телефона
				if (Tramp.cashAmount >= mobilePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-mobilePrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MOBILE_PHONE, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MOBILE_PHONE, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Торт
			case itemTypes.CAKE:
				// Покупка торта
				if (Tramp.cashAmount >= cakePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-cakePrice * infMult);
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.CAKE_HUNGER)
					{
						// Cake eaten on purchase restores scaled hunger plus CAKE_HAPPINESS. A
						// stored cake goes into the inventory without a sound.
						Tramp.theTramp.changeHunger((int)(InventoryManager.CAKE_HUNGER * ratBoost));
						Tramp.theTramp.changeHappiness(InventoryManager.CAKE_HAPPINESS);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CAKE, 1);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CAKE, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CAKE, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Надёжная сумка
			case itemTypes.SECURE_BAG:
				// Покупка безопасной сумки
				if (Tramp.cashAmount >= secureBagPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-secureBagPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SECURE_BAG, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SECURE_BAG, 1);
						stealAttemptCount++;
						boughtPermItem = true;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Библиотечная карта
			case itemTypes.LIBRARY_CARD:
				// Покупка библиотечной карты
				if (Tramp.cashAmount >= libraryCardPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-libraryCardPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LIBRARY_CARD, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LIBRARY_CARD, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;

			#endregion

			#region Закладка
			case itemTypes.BOOKMARK:
				// Покупка закладки
				if (Tramp.cashAmount >= bookmarkPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-bookmarkPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BOOKMARK, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BOOKMARK, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region ошейник
			case itemTypes.DOG_COLLAR:
				// Покупка ошейника
				if (Tramp.cashAmount >= dogCollarPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-dogCollarPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DOG_COLLAR, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DOG_COLLAR, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Перчатки без пальцев
			case itemTypes.FINGERLESS_GLOVES:
				// Покупка перчаток без пальцев
				if (Tramp.cashAmount >= fingerlessGlovesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-fingerlessGlovesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FINGERLESS_GLOVES, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FINGERLESS_GLOVES, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region свежие носки
			case itemTypes.FRESH_SOCKS:
				// Покупка свежих носков
				if (Tramp.cashAmount >= freshSocksPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-freshSocksPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FRESH_SOCKS, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FRESH_SOCKS, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Солнцезащитные очки
			case itemTypes.SHADES:
				// Покупка солнцезащитных очков
				if (Tramp.cashAmount >= shadesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-shadesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SHADES, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SHADES, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Свитер
			case itemTypes.SWEATER:
				// Покупка свитера
				if (Tramp.cashAmount >= sweaterPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-sweaterPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SWEATER, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SWEATER, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Зонтик
			case itemTypes.UMBRELLA:
				// Покупка зонтика
				if (Tramp.cashAmount >= umbrellaPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-umbrellaPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.UMBRELLA, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.UMBRELLA, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Хлеб
			case itemTypes.BREAD_LOAF:
				// Покупка хлеба
				if (Tramp.cashAmount >= breadLoafPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-breadLoafPrice * infMult);
					MusicManager.theMusicManager.DoSFX(eatClip);
					// Plain bread is eaten on purchase only when hunger is exactly 0, and then
					// without RATIONER scaling. Otherwise it goes to the inventory.
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger == 0)
					{
						Tramp.theTramp.changeHunger(InventoryManager.BREAD_HUNGER);
						Tramp.theTramp.changeHappiness(InventoryManager.BREAD_HAPPINESS);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BREAD_LOAF, 1);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BREAD_LOAF, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BREAD_LOAF, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Энергетик
			case itemTypes.ENERGY_DRINK:
				// Покупка энергетика
				if (Tramp.cashAmount >= energyDrinkPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-energyDrinkPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.ENERGY_DRINK, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.ENERGY_DRINK, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Салат
			case itemTypes.SALAD:
				// Покупка салата
				if (Tramp.cashAmount >= saladPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-saladPrice * infMult);
					MusicManager.theMusicManager.DoSFX(eatClip);
					// Salad uses <= for its auto-eat threshold, while the other foods use <, so
					// salad is eaten even when its gain fills hunger exactly to 100.
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger <= 100 - InventoryManager.SALAD_HUNGER)
					{
						int saladBoost = 0;
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEALTHY)) saladBoost = 10;
						Tramp.theTramp.changeHunger((int)((InventoryManager.SALAD_HUNGER + saladBoost) * ratBoost));
						Tramp.theTramp.changeHappiness(InventoryManager.SALAD_HAPPINESS);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SALAD, 1);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SALAD, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SALAD, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Крепкий алкоголь
			case itemTypes.SPIRITS:
				// Покупка крепкого алкоголя
				if (Tramp.cashAmount >= spiritsPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-spiritsPrice * infMult);
					MusicManager.theMusicManager.DoSFX(eatClip);
					// With auto-eat on, spirits are drunk at once when happiness is at most 100
					// minus SPIRITS_HAPPINESS. Drinking applies the happiness, the liver penalty,
					// the drinking flags, the drunk screen effect and the addiction roll.
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.happiness <= 100 - InventoryManager.SPIRITS_HAPPINESS)
					{
						int theBoost = 0;
						if (MaladyManager.instance.HasMalady(MaladyTypes.NEED_TO_FORGET))
							theBoost = 4;
						if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_TOLERANCE))
							Tramp.theTramp.changeHappiness(InventoryManager.SPIRITS_HAPPINESS_TOLERANCE + theBoost);
						else Tramp.theTramp.changeHappiness(InventoryManager.SPIRITS_HAPPINESS + theBoost);
						// With ALC_LIVER_DAMAGE, half the current hunger is taken away: hunger 15
						// changes by -7 after the int cast.
						if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_LIVER_DAMAGE) && Tramp.theTramp.hunger > 0)
							Tramp.theTramp.changeHunger((int)(-(Tramp.theTramp.hunger / 2)));
						Tramp.theTramp.hasDrunkToday = true;
						Tramp.theTramp.daysWithoutDrinking = 0;
						SaturationController.instance.DoDrunk();
						// beerUseCount rises by 2, so from 0 it becomes 2. Range(0, 12) below 4
						// then gives a 4 in 12 chance to reset the count and increase alcohol
						// addiction. A miss carries the count into the next drink, where 4 gives a
						// 6 in 12 chance.
						GameManager.theGameManager.beerUseCount += 2;
						// The flask fill records spirits as the last drink.
						InventoryManager.instance.currentFlaskFill = FLASK_FILLS.SPIRITS;
						if (GameManager.theGameManager.beerUseCount > 1 && UnityEngine.Random.Range(0, 12) < (2 + GameManager.theGameManager.beerUseCount))
						{
							GameManager.theGameManager.beerUseCount = 0;
							MaladyManager.instance.IncreaseAlcAddiction();
						}
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SPIRITS, 1);
					}
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SPIRITS, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Мусорные мешки
			case itemTypes.BIN_LINERS:
				// Покупка мусорных мешков
				if (Tramp.cashAmount >= trashBagPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-trashBagPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BIN_LINERS, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BIN_LINERS, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Батончик
			case itemTypes.SNACK_BAR:
				// Покупка батончика
				if (Tramp.cashAmount >= snackBarPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-snackBarPrice * infMult);
					if (PauseMenu.AutoEatOn == true && Tramp.theTramp.hunger < 100 - InventoryManager.SNACK_BAR_HUNGER)
					{
						Tramp.theTramp.changeHunger((int)(InventoryManager.SNACK_BAR_HUNGER * ratBoost));
						MusicManager.theMusicManager.DoSFX(eatClip);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SNACK_BAR, 1);
						MusicManager.theMusicManager.DoSFX(eatClip);
					}

				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SNEAKY) && UnityEngine.Random.value < 0.30f)
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SNACK_BAR, 1);
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SNACK_BAR, 1);
						stealAttemptCount++;
					}
					else
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
						stealAttemptCount = 0;
					}
				}
				break;
			#endregion

			#region Журнал
			case itemTypes.MAGAZINE:
				// Покупка журнала
				if (Tramp.cashAmount >= magazinePrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-magazinePrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MAGAZINE, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MAGAZINE, 1);
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region фляга
			case itemTypes.FLASK:
				// Покупка фляги
				if (Tramp.cashAmount >= flaskPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-flaskPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FLASK, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FLASK, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Шейный платок
			case itemTypes.NECKERCHIEF:
				// Покупка шейного платка
				if (Tramp.cashAmount >= neckerchiefPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-neckerchiefPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NECKERCHIEF, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.NECKERCHIEF, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Бумажник
			case itemTypes.WALLET:
				// Покупка бумажника
				if (Tramp.cashAmount >= walletPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-walletPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WALLET, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WALLET, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Непромокаемые брюки
			case itemTypes.WATERPROOF_TROUSERS:
				// Покупка непромокаемых брюк
				if (Tramp.cashAmount >= waterproofTrousersPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-waterproofTrousersPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WATERPROOF_TROUSERS, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WATERPROOF_TROUSERS, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Наручные часы
			case itemTypes.WRIST_WATCH:
				// Покупка наручных часов
				if (Tramp.cashAmount >= wristWatchPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-wristWatchPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WRIST_WATCH, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WRIST_WATCH, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region маркер
			case itemTypes.MARKER_PEN:
				// Покупка маркера
				if (Tramp.cashAmount >= markerPenPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-markerPenPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MARKER_PEN, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MARKER_PEN, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region Нижнее бельё
			case itemTypes.UNDERWEAR:
				// Покупка нового белья
				if (Tramp.cashAmount >= underwearPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-underwearPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.UNDERWEAR, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
					boughtPermItem = true;
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.UNDERWEAR, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion

			#region влажные салфетки
			case itemTypes.WET_WIPES:
				// Покупка влажных салфеток
				if (Tramp.cashAmount >= wetWipesPrice * infMult && !stealing)
				{
					Tramp.theTramp.giveCash(-wetWipesPrice * infMult);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WET_WIPES, 1);
					MusicManager.theMusicManager.DoSFX(eatClip);
				}
				else if (stealing)
				{
					hasStolen = true;
					if (UnityEngine.Random.Range(0, 100) < theStealChance)
					{
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_SUCCESS);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WET_WIPES, 1);
						boughtPermItem = true;
						stealAttemptCount++;
					}
					else
					{
						stealAttemptCount = 0;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STEAL_FAIL);
						leaveButton();
					}
				}
				break;
			#endregion
		}


		// Prices and buttons are redrawn after every outcome, including a purchase that could not
		// be paid for.
		UpdatePriceTexts();
		// After a permanent item, the current shop and every shop still offering that type get a
		// new third slot. boughtPermItem is still true during those rolls, so each new third item
		// is a converted random reward. shopFade clears the flag when the player leaves.
		if (boughtPermItem)
		{
			// The GETPERMITEM achievement is requested on every permanent purchase or successful
			// steal, not only the first.
			SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.GETPERMITEM);
			RefreshSingleShop();
			CheckAllOtherShopsForItemAndRefresh(theTypes);
		}
	}


	// Метод покупки первого товара
	public void buyItem1()
	{
		// Buys slot one directly, never stealing. Unlike buyItemNew, it does not refresh the
		// selection display afterwards.
		buyItem(item1Type);
	}

	// Метод покупки второго товара
	public void buyItem2()
	{
		buyItem(item2Type);
	}

	// Метод покупки третьего товара
	public void buyItem3()
	{
		buyItem(item3Type);
	}

	// Кнопка выхода из магазина
	public void ActualLeaveButton()
	{
		// The click sound plays only for the player's leave button. Steal failures call
		// leaveButton directly.
		MusicManager.theMusicManager.Click();
		leaveButton();
	}

	// Метод выхода из магазина
	public void leaveButton()
	{
		// Clearing the selection first means a DoSelection after a failed steal shows nothing.
		// StopAllCoroutines ends any running movePanels or shopFade before the closing pair starts
		// by name.
		currentSelection = -1;
		Tramp.theTramp.DoZoom(false);
		StopAllCoroutines();
		StartCoroutine("movePanelsBack");
		StartCoroutine("shopFade");
	}

	// Метод включения объекта меню
	void OnEnable()
	{
		// Цвета кнопок обычные
		item1Background.color = nonPremiumColour;
		// Every activation starts with grey, non-animated slots. setTexts recolours them once a
		// shop is loaded further down.
		item2Background.color = nonPremiumColour;
		item3Background.color = nonPremiumColour;
		Button1Image.color = theNonPremiumButtonColor;
		Button2Image.color = theNonPremiumButtonColor;
		Button3Image.color = theNonPremiumButtonColor;

		// Выключение всех аниматоров
		item1Anim.enabled = false;
		item2Anim.enabled = false;
		item3Anim.enabled = false;

		// Настройка состояния кнопок
		ColorBlock colorBlock = button1.colors;
		// Here disabledColor follows normalColor too, whereas setTexts sets only normalColor.
		colorBlock.normalColor = new Color(Button1Image.color.r, Button1Image.color.g, Button1Image.color.b, 1f);
		colorBlock.disabledColor = colorBlock.normalColor;
		button1.colors = colorBlock;
		colorBlock = button2.colors;
		colorBlock.normalColor = new Color(Button2Image.color.r, Button2Image.color.g, Button2Image.color.b, 1f);
		colorBlock.disabledColor = colorBlock.normalColor;
		button2.colors = colorBlock;
		colorBlock = button3.colors;
		colorBlock.normalColor = new Color(Button3Image.color.r, Button3Image.color.g, Button3Image.color.b, 1f);
		colorBlock.disabledColor = colorBlock.normalColor;
		button3.colors = colorBlock;

		// Первое включение при загрузке не открывает магазин
		if (Time.timeSinceLevelLoad < 3 || firstShown == false)
		{
			// The first activation, and any within three seconds of level load, only sets
			// firstShown and returns. The start-up cycle therefore neither changes the pause state
			// nor loads a shop.
			firstShown = true;
			return;
		}

		// Открытие магазина и обновление товаров
		GameManager.theGameManager.TogglePauseOff();
		MusicManager.theMusicManager.FadeAmbienceOut();
		// item3Type still at BEER means no shop has been loaded into the fields since the last
		// generation, because BEER is both its initial value and the value GenerateShopLists
		// leaves. In that case every shop is rolled again before loading.
		if (item3Type == itemTypes.BEER)
			RefreshShops();
		if (Tramp.theTramp.isSellingPapers)
			Tramp.theTramp.stopSellingPapers();
		// theCurrentBuilding goes through Unity's object truth check, so a missing or destroyed
		// building skips loading and the slots keep whatever was last drawn.
		if (theCurrentBuilding)
			updateShopList(theCurrentBuilding);
		// The day number at opening is stored in the static lastDay.
		lastDay = GameManager.theGameManager.dayCount;
		currentSelection = -1;
		SetupSelection();
		isShowing = true;
		// The panel slides in only after the selection is cleared and isShowing is set.
		StartCoroutine("movePanels");
	}

	// Обновление цен и кнопок
	public void UpdatePriceTexts()
	{
		// Определение множителя инфляции
		float infMult = 1f;
		switch (GovEvent.instance.GetEventLevel(GovEvent.TYPE.INFLATION))
		{
			case 0: infMult = 1f; break;
			case 1: infMult = 1.1f; break;
			case 2: infMult = 1.2f; break;
			case 3: infMult = 1.35f; break;
		}

		// Обновление отображения цен и действий
		switch (currentSelection)
		{
			// Only the selected slot is checked; with -1 no case runs and the steal text is not
			// updated. When cash is below the inflated price, the buy button hides and the price
			// turns red, unless the slot holds food and a stamp is held.
			case 0:
				if (Tramp.cashAmount < price1 && currentSelection == 0)
				{
					if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item1Type)) && InventoryManager.instance.GetItemCount(ITEM_TYPES.FOOD_STAMP) > 0)
					{
						buyButton.SetActive(true);
						itemPriceText.color = Color.white;
					}
					else
					{
						buyButton.SetActive(false);
						itemPriceText.color = Color.red;
					}
				}
				else
				{
					buyButton.SetActive(true);
					itemPriceText.color = Color.white;
				}
				// SetTextForSteal also stores the computed chance in item1StealChance, which
				// buyItem reads. A steal therefore uses the chance last displayed plus 9.
				stealButtonText.text = SetTextForSteal(item1Type, 1);
				break;
			case 1:
				if (Tramp.cashAmount < price2 && currentSelection == 1)
				{
					if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item2Type)) && InventoryManager.instance.GetItemCount(ITEM_TYPES.FOOD_STAMP) > 0)
					{
						buyButton.SetActive(true);
						itemPriceText.color = Color.white;
					}
					else
					{
						buyButton.SetActive(false);
						itemPriceText.color = Color.red;
					}
				}
				else
				{
					buyButton.SetActive(true);
					itemPriceText.color = Color.white;
				}
				stealButtonText.text = SetTextForSteal(item2Type, 2);
				break;
			case 2:
				if (Tramp.cashAmount < price3 && currentSelection == 2)
				{
					if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item3Type)) && InventoryManager.instance.GetItemCount(ITEM_TYPES.FOOD_STAMP) > 0)
					{
						buyButton.SetActive(true);
						itemPriceText.color = Color.white;
					}
					else
					{
						buyButton.SetActive(false);
						itemPriceText.color = Color.red;
					}
				}
				else
				{
					buyButton.SetActive(true);
					itemPriceText.color = Color.white;
				}
				stealButtonText.text = SetTextForSteal(item3Type, 3);
				break;
		}

		// Обновление отображения штампов
		if (InventoryManager.instance.GetItemCount(ITEM_TYPES.FOOD_STAMP) > 0)
		{
			// With a stamp held, a selected food slot shows FREE and the EXCHANGE STAMP button,
			// overriding the red price and hidden button set above.
			if (currentSelection == 0)
			{
				if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item1Type)))
				{
					foodStamp1.SetActive(true);
					itemPriceText.text = "FREE";
					buyButtonText.text = "EXCHANGE\nSTAMP";
					buyButton.SetActive(true);
				}
				else
				{
					buyButtonText.text = "BUY";
					foodStamp1.SetActive(false);
				}
			}
			if (currentSelection == 1)
			{
				if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item2Type)))
				{
					foodStamp2.SetActive(true);
					itemPriceText.text = "FREE";
					buyButtonText.text = "EXCHANGE\nSTAMP";
					buyButton.SetActive(true);
				}
				else
				{
					buyButtonText.text = "BUY";
					foodStamp2.SetActive(false);
				}
			}
			// The else pairs with this selection-2 test alone. With slot 0, slot 1 or nothing
			// selected, it also runs and shows a stamp on each slot that holds food.
			if (currentSelection == 2)
			{
				if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item3Type)))
				{
					foodStamp3.SetActive(true);
					itemPriceText.text = "FREE";
					buyButtonText.text = "EXCHANGE\nSTAMP";
					buyButton.SetActive(true);
				}
				else
				{
					buyButtonText.text = "BUY";
					foodStamp3.SetActive(false);
				}
			}
			else
			{
				if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item1Type))) foodStamp1.SetActive(true);
				else foodStamp1.SetActive(false);
				if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item2Type))) foodStamp2.SetActive(true);
				else foodStamp2.SetActive(false);
				if (InventoryManager.instance.IsFood(InventoryManager.instance.ConvertToInventoyItemType(item3Type))) foodStamp3.SetActive(true);
				else foodStamp3.SetActive(false);
			}
		}
		else
		{
			// Without stamps, every overlay hides and the button reads BUY.
			buyButtonText.text = "BUY";
			foodStamp1.SetActive(false);
			foodStamp2.SetActive(false);
			foodStamp3.SetActive(false);
		}
	}

	// Установка текста для опции кражи
	string SetTextForSteal(itemTypes theType, int theItemNumber)
	{
		string theText = "STEAL 30%";
		float thatNumber = UnityEngine.Random.Range(0, 10);
		// The base chance comes from InventoryManager for the converted item type. The random
		// value assigned just above is overwritten here.
		float theChance = InventoryManager.instance.GetItemStealChance(InventoryManager.instance.ConvertToInventoyItemType(theType));
		thatNumber = theChance;  // Базовый шанс предмета
		// After successes in a row, the chance is divided by 1 plus 0.13 per success, or 0.04 with
		// AGILE. A base of 30 after 3 successes gives 30 / 1.39 ≈ 21.6, or 30 / 1.12 ≈ 26.8 with
		// AGILE.
		if (stealAttemptCount > 0)
		{
			// Уменьшение шанса при последовательных попытках кражи
			if (GameManager.theGameManager.HasPerk(GameManager.thePerks.AGILE))
				thatNumber = thatNumber / (stealAttemptCount * 0.04f + 1);
			else thatNumber = thatNumber / (stealAttemptCount * 0.13f + 1);
		}
		// The floor of 5 comes before the bonuses, so perks still lift a floored chance. With
		// THIEF and fingerless gloves, 5 becomes 5 × 1.13 × 1.15 ≈ 6.5, and EARLY_BIRD before hour
		// 12 adds 10 more.
		if (thatNumber < 5) thatNumber = 5;
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.THIEF))
			thatNumber *= 1.130f;
		if (InventoryManager.instance.GetItemCount(ITEM_TYPES.FINGERLESS_GLOVES) > 0)
			thatNumber = thatNumber * 1.15f;
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EARLY_BIRD) && TimeManager.hours < 12) thatNumber += 10;
		// theItemNumber counts from 1, unlike currentSelection. Any other value stores nothing.
		switch (theItemNumber)
		{
			case 1: item1StealChance = thatNumber; break;
			case 2: item2StealChance = thatNumber; break;
			case 3: item3StealChance = thatNumber; break;
		}
		// The #### format rounds to a whole number with no leading zeros, so 21.58 shows as 22%.
		// The floor of 5 keeps the value from printing as an empty string.
		theText = "STEAL\n" + thatNumber.ToString("####") + "%";
		return theText;
	}

	// Метод при отключении меню
	void OnDisable()
	{
		// Runs on every deactivation, including the one wait causes at start-up. It turns pause on
		// and fades ambience in; the isShowing check that follows just leaves the flag false.
		item1Anim.enabled = false;
		item2Anim.enabled = false;
		item3Anim.enabled = false;
		GameManager.theGameManager.TogglePauseOn();
		MusicManager.theMusicManager.FadeAmbienceIn();

		if (!isShowing)
			return;
		isShowing = false;
	}

	// Корутина для движения панелей
	IEnumerator movePanels()
	{
		// The closing slide is stopped by name so the two coroutines do not pull the panel in
		// opposite directions. TurnDayTime(false) is called once, at the start of the slide.
		StopCoroutine("movePanelsBack");
		{
			float speed = 0f;
			TimeManager.theTimeManager.TurnDayTime(false);
			// The lerp factor grows by deltaTime / 1.5 each frame, so the loop lasts about 1.5
			// seconds. Because each step lerps from the current position, the panel covers most of
			// the distance early, and the final assignment snaps it to x -220.
			while (speed < 1f)
			{
				float xPos = thePanel.localPosition.x;
				// Плавное перемещение
				xPos = Mathf.Lerp(xPos, -220, speed);
				// Применить новую позицию
				thePanel.localPosition = new Vector3(xPos, thePanel.localPosition.y, thePanel.localPosition.z);
				yield return null;
				speed += Time.deltaTime / 1.5f;
			}
		}
		// Фиксация окончательной позиции
		thePanel.localPosition = new Vector3(-220, thePanel.localPosition.y, thePanel.localPosition.z);
	}

	// Корутина для обратного движения панелей
	IEnumerator movePanelsBack()
	{
		StopCoroutine("movePanels");
		{
			float speed = 0f;
			while (speed < 1f)
			{
				float xPos = thePanel.localPosition.x;
				// Плавное перемещение
				xPos = Mathf.Lerp(xPos, -520, speed);
				// Once the factor passes 0.125, about 0.19 seconds in, the ambience fade-in and
				// daytime are requested again on every frame for the rest of the slide.
				if (speed > 0.125f)
				{
					MusicManager.theMusicManager.FadeAmbienceIn();
					TimeManager.theTimeManager.TurnDayTime(true);
				}
				// Применение новой позиции
				thePanel.localPosition = new Vector3(xPos, thePanel.localPosition.y, thePanel.localPosition.z);
				yield return null;
				speed += Time.deltaTime / 1.5f;
			}
		}
		// Фиксация финальной позиции
		thePanel.localPosition = new Vector3(-520, thePanel.localPosition.y, thePanel.localPosition.z);
	}

	// Корутина для плавного скрытия магазина
	IEnumerator shopFade()
	{
		// boughtPermItem is cleared only here. Until the player leaves, every re-roll after a
		// permanent purchase keeps forcing a random third slot.
		if (boughtPermItem)
			boughtPermItem = false;
		yield return new WaitForSeconds(0.25f);
		// The parent must carry a CanvasGroup. Its alpha eases to 0 over about half a second,
		// since the factor grows by twice deltaTime.
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();

		{
			float speed = 0f;
			while (speed < 1f)
			{
				theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0, speed);
				yield return null;
				speed += Time.deltaTime * 2;
			}
		}
		theCanvas.alpha = 0;
		// After the fade and a 0.15 second pause, about 0.9 seconds after leaving, the canvas
		// stops taking input and the parent is deactivated, which runs OnDisable. In Unity this
		// deactivation also stops this object's running coroutines, including movePanelsBack if it
		// is still sliding.
		yield return new WaitForSeconds(0.15f);
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		transform.parent.gameObject.SetActive(false);
	}

	// Метод определения цены выбранного товара
	float getPriceForItem(itemTypes theItem)
	{
		// Returns the base price of a type before inflation.
		switch (theItem)
		{
			case itemTypes.BEER: return beerPrice;
			case itemTypes.CIGARETTES: return cigPrice;
			case itemTypes.CRISPS: return crispsPrice;
			case itemTypes.DEODORANT: return deodorantPrice;
			case itemTypes.DOGFOOD: return dogfoodPrice;
			case itemTypes.FRUIT: return fruitPrice;
			case itemTypes.MEALDEAL: return mealdealPrice;
			case itemTypes.SANDWICH: return sandwichPrice;
			case itemTypes.SAUSAGEROLL: return sausagePrice;
			case itemTypes.GUITAR: return guitarPrice;
			case itemTypes.SLEEPINGBAG: return sleepingBagPrice;
			case itemTypes.NEWCLOTHES: return clothesPrice;
			case itemTypes.WRIST_WATCH: return wristWatchPrice;
			case itemTypes.BIGGERBAG: return biggerBagPrice;
			case itemTypes.BIN_LINERS: return trashBagPrice;
			case itemTypes.BLANKET: return blanketPrice;
			case itemTypes.BOOKMARK: return bookmarkPrice;
			case itemTypes.BREAD_LOAF: return breadLoafPrice;
			case itemTypes.BURGER: return burgerPrice;
			case itemTypes.BUSPASS: return busPassPrice;
			case itemTypes.CAKE: return cakePrice;
			case itemTypes.CHOCOLATE: return chocolatePrice;
			case itemTypes.COFFEE: return coffeePrice;
			case itemTypes.DOG_COLLAR: return dogCollarPrice;
			case itemTypes.ENERGY_DRINK: return energyDrinkPrice;
			case itemTypes.FINGERLESS_GLOVES: return fingerlessGlovesPrice;
			case itemTypes.FLASK: return flaskPrice;
			case itemTypes.FRESH_SOCKS: return freshSocksPrice;
			case itemTypes.GLOVES: return glovesPrice;
			case itemTypes.GUITARPICK: return guitarPickPrice;
			case itemTypes.HAT: return hatPrice;
			case itemTypes.HOTDOG: return hotdogPrice;
			case itemTypes.HOT_CHOC: return hotChocPrice;
			case itemTypes.LIBRARY_CARD: return libraryCardPrice;
			case itemTypes.LITTERPICKER: return litterPickerPrice;
			case itemTypes.MAGAZINE: return magazinePrice;
			case itemTypes.MARKER_PEN: return markerPenPrice;
			case itemTypes.MOBILE_PHONE: return mobilePrice;
			case itemTypes.NECKERCHIEF: return neckerchiefPrice;
			case itemTypes.NEWSHOES: return newShoesPrice;
			case itemTypes.NOVEL: return novelPrice;
			case itemTypes.PILLOW: return pillowPrice;
			case itemTypes.PILLS: return pillsPrice;
			case itemTypes.READINGGLASSES: return readingGlassesPrice;
			case itemTypes.SALAD: return saladPrice;
			case itemTypes.SANITIZER: return sanitizerPrice;
			case itemTypes.SCARF: return scarfPrice;
			case itemTypes.SCRATCHCARD: return scratchcardPrice;
			case itemTypes.SECURE_BAG: return secureBagPrice;
			case itemTypes.SHADES: return shadesPrice;
			case itemTypes.SNACK_BAR: return snackBarPrice;
			case itemTypes.SOAP: return soapPrice;
			case itemTypes.SPIRITS: return spiritsPrice;
			case itemTypes.SWEATER: return sweaterPrice;
			case itemTypes.TENT: return tentPrice;
			case itemTypes.TEXTBOOK: return textbookPrice;
			case itemTypes.TIE: return tiePrice;
			case itemTypes.TOOTHBRUSH: return toothbrushPrice;
			case itemTypes.UMBRELLA: return umbrellaPrice;
			case itemTypes.UNDERWEAR: return underwearPrice;
			case itemTypes.VITAMINS: return vitaminsPrice;
			case itemTypes.WALLET: return walletPrice;
			case itemTypes.WATERPROOF_TROUSERS: return waterproofTrousersPrice;
			case itemTypes.WET_WIPES: return wetWipesPrice;
			case itemTypes.WINTERCOAT: return winterCoatPrice;
			case itemTypes.SODA: return sodaPrice;
			case itemTypes.SHAWL: return shawlPrice;
			case itemTypes.SPARE_TOP: return spareTopPrice;
			case itemTypes.BANDANA: return bandanaPrice;
			case itemTypes.CANE: return canePrice;
			case itemTypes.HEADBAND: return headbandPrice;
			case itemTypes.MATCHES: return matchesPrice;
			case itemTypes.ROCK: return rockPrice;
			case itemTypes.PEP_DRINK: return pepdrinkPrice;
			case itemTypes.JUICE: return juicePrice;
			case itemTypes.FISH_N_CHIPS: return fishnchipsPrice;
			case itemTypes.SANITARIES: return sanitariesPrice;

			// LIBRARY_BOOK, BEGGING_SIGN and RADIO have no case here and return 0.
			default: return 0;
		}
	}
}
