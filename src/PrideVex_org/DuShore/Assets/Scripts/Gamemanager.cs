/*
 * Drives a dress-up screen. Start restores each clothing slot's sprite index from PlayerPrefs, and
 * private handlers step each slot through its sprite array. The indices are written back before
 * every scene change. Start seeds defaults on first run, then loadData maps the stored indices to
 * sprites. The OnChange handlers change the same data fields that saveAllData persists, and each
 * scene change also shows an interstitial through the GoogleMobileAdControll on Adsmanager. When
 * isComplete is set, OnComplete rearranges the screen and picks a weather background and particle
 * effect from the stored weather index.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class Gamemanager : MonoBehaviour {

	public GameObject Adsmanager;

	public GameObject Window_Weather;

	public GameObject Hair;
	public GameObject Hat;
	public GameObject Neck;
	public GameObject Shirt;
	public GameObject Pant;
	public GameObject Shoes;
	public GameObject bag;
	public GameObject Spacs;

	public GameObject LockReviewLabel;

	//Hair
	public Sprite[] HairSprites;

	//Hat
	public Sprite[] HatSprites;

	//Neck
	public Sprite[] NeckSprites;

	//Shirt
	public Sprite[] ShirtSprites;

	//Pant
	public Sprite[] PantSprites;

	//Shoe
	public Sprite[] ShoesSprites;

	//Bag
	public Sprite[] bagSprites;

	//Spacs
	public Sprite[] SpacsSprites;

	//Window_Weather
	public Sprite[] Window_WeatherSprites;

	public Sprite[] WeatherBackgroundSprites768;

	//Particles
	public GameObject[] Particles;

	public string moregameurl;
	public string unlockHairURL;
	public bool isComplete = false;
	/// <summary>
	/// Slot values are 1-based indices into the matching sprite array. A value of 0 stands for the
	/// last sprite in some slots, and for a hidden item in the hat, Spacs and bag cycles.
	/// </summary>
	private int dataHair = 0;
	private int dataHat = 0;
	private int dataNeck = 0;
	private int dataShirt = 0;
	private int dataPant = 0;
	private int dataShoes = 0;
	private int databag = 0;
	private int dataSpacs = 0;
	private int dataWeather = 0;
	/// <summary>
	/// Holds 1 while hair is locked; the first hair press then opens unlockHairURL instead of
	/// changing the hair.
	/// </summary>
	private int lockHair = 0;
	private GameObject btLock;
	private GameObject btLockLabel;

	/// <summary>
	/// Seconds the lock label stays visible in build index 3 before Update hides it.
	/// </summary>
	private float timeLeft = 10.0f;

	/// <summary>
	/// Being static, it keeps counting across scene loads within one run; it goes up once for each
	/// MainScene Start.
	/// </summary>
	static int playCount = 0;
	void Start()
	{
		Debug.Log (this);
		// The lock buttons are looked up only in build index 3, and loadData and Update touch them
		// only there, so that scene must contain both objects.
		if(Application.loadedLevel == 3)
		{
			btLock = GameObject.Find("bt-lock");
			btLockLabel = GameObject.Find("bt-locklabel");
		}
		Adsmanager.GetComponent<GoogleMobileAdControll>().LoadInterstitial();
		Adsmanager.GetComponent<GoogleMobileAdControll>().RequestBanner();
		Adsmanager.GetComponent<GoogleMobileAdControll>().ShowBanner();

		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainScene")
		{
			playCount++;
		}

		// OnComplete runs before loadData, so the window sprite that loadData assigns replaces any
		// sprite OnComplete set.
		if(isComplete)
		{
			OnComplete();
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so without this seeding a first run
		// would load every slot as 0, meaning the last sprite or a hidden item.
		if(!PlayerPrefs.HasKey("dataManager")){
			createData();
		}
		
		loadData();

		if(LockReviewLabel != null)
		{
			// Only screens that have a LockReviewLabel fetch this image; the coroutine swaps in
			// the label's sprite once the download finishes.
			StartCoroutine(downloadImg("http://assets.example/game/unlock_hair.png", LockReviewLabel.GetComponent<SpriteRenderer>()));
		}
	}

	IEnumerator showInterstitial(float time)
   {
		yield return time;
		Adsmanager.GetComponent<GoogleMobileAdControll>().ShowInterstitial();
   }

	IEnumerator downloadImg(string url, SpriteRenderer renderer)
	{
		// A 1x1 texture is enough, because LoadImageIntoTexture resizes it to the downloaded
		// image, so the Rect below spans the real width and height. The pivot (0.5, 0.5) centres
		// the sprite.
		Texture2D texture = new Texture2D(1,1);
		WWW www = new WWW(url);
		yield return www;
		www.LoadImageIntoTexture(texture);
		Sprite image = Sprite.Create(texture , new Rect(0 , 0 , texture.width , texture.height) , new Vector2(.5f , .5f));
		renderer.sprite = image;

	}

	/// <summary>
	/// First-run defaults: hair starts locked, hat and Spacs start at 0, and every other slot
	/// starts on its first sprite. The dataManager key records that this seeding has run.
	/// </summary>
	private void createData(){
		PlayerPrefs.SetInt("dataManager", 1);
		PlayerPrefs.SetInt("lockHair", 1);
		PlayerPrefs.SetInt("Hair", 1);
		PlayerPrefs.SetInt("Hat", 0);
		PlayerPrefs.SetInt("Neck", 1);
		PlayerPrefs.SetInt("Shirt", 1);
		PlayerPrefs.SetInt("Pant", 1);
		PlayerPrefs.SetInt("Shoes", 1);
		PlayerPrefs.SetInt("bag", 1);
		PlayerPrefs.SetInt("Spacs", 0);
		PlayerPrefs.SetInt("Weather", 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A stored value n shows array entry n-1, and values below 1 fall back to the last entry,
	/// which matches the handlers storing 0 after they show the last sprite. Stored values must not
	/// exceed the array length.
	/// </summary>
	private void loadData(){
		//Load Hair
		dataHair = PlayerPrefs.GetInt("Hair");
		if(dataHair < 1){
			Hair.GetComponent<SpriteRenderer>().sprite = HairSprites[HairSprites.Length-1];
		}
		else{
			Hair.GetComponent<SpriteRenderer>().sprite = HairSprites[dataHair-1];
		}

		//Load Hat
		dataHat = PlayerPrefs.GetInt("Hat");
		// For hat and Spacs, a value of 0 only assigns a sprite and leaves visibility untouched; a
		// positive value activates both the object and its renderer.
		if(dataHat < 1){
			Hat.GetComponent<SpriteRenderer>().sprite = HatSprites[HatSprites.Length-1];
		}

		if(dataHat > 0){
			Hat.SetActive(true);
			Hat.GetComponent<SpriteRenderer>().enabled = true;
			Hat.GetComponent<SpriteRenderer>().sprite = HatSprites[dataHat-1];
		}


		//Load Neck
		dataNeck = PlayerPrefs.GetInt("Neck");
		if(dataNeck < 1){
			Neck.GetComponent<SpriteRenderer>().sprite = NeckSprites[NeckSprites.Length-1];
		}
		else{
			Neck.GetComponent<SpriteRenderer>().sprite = NeckSprites[dataNeck-1];
		}

		//Load Shirt
		dataShirt = PlayerPrefs.GetInt("Shirt");
		if(dataShirt < 1){
			Shirt.GetComponent<SpriteRenderer>().sprite = ShirtSprites[ShirtSprites.Length-1];
		}
		else{
			Shirt.GetComponent<SpriteRenderer>().sprite = ShirtSprites[dataShirt-1];
		}

		//Load Pant
		dataPant = PlayerPrefs.GetInt("Pant");
		if(dataPant < 1){
			Pant.GetComponent<SpriteRenderer>().sprite = PantSprites[PantSprites.Length-1];
		}
		else{
			Pant.GetComponent<SpriteRenderer>().sprite = PantSprites[dataPant-1];
		}

		//Load Shoe
		dataShoes = PlayerPrefs.GetInt("Shoes");
		if(dataShoes < 1){
			Shoes.GetComponent<SpriteRenderer>().sprite = ShoesSprites[ShoesSprites.Length-1];
		}
		else{
			Shoes.GetComponent<SpriteRenderer>().sprite = ShoesSprites[dataShoes-1];
		}

		//Load bag
		databag = PlayerPrefs.GetInt("bag");
		// A bag value of 0 means no bag, so the renderer is turned off.
		if(databag < 1){
			bag.GetComponent<SpriteRenderer>().sprite = bagSprites[bagSprites.Length-1];
			bag.GetComponent<SpriteRenderer>().enabled = false;
		}
		else{
			bag.GetComponent<SpriteRenderer>().sprite = bagSprites[databag-1];
		}

		//Load Spacs
		dataSpacs = PlayerPrefs.GetInt("Spacs");
		if(dataSpacs < 1){
			Spacs.GetComponent<SpriteRenderer>().sprite = SpacsSprites[SpacsSprites.Length-1];
		}

		if(dataSpacs > 0){
			Spacs.SetActive(true);
			Spacs.GetComponent<SpriteRenderer>().enabled = true;
			Spacs.GetComponent<SpriteRenderer>().sprite = SpacsSprites[dataSpacs-1];
		}
		//Load Window_Weather
		dataWeather = PlayerPrefs.GetInt("Weather");
		
		// Weather 0 maps to entry 3, the sprite that OnChangeWeather shows when it wraps back to
		// 0.
		if(dataWeather < 1){
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[3];
		}
		else{
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[dataWeather-1];
		}
		
		//Load lockHair
		lockHair = PlayerPrefs.GetInt("lockHair");
		// The lock button and its label are shown only while lockHair is 1.
		if(Application.loadedLevel == 3)
		{
			if(lockHair == 1)
			{
				btLock.SetActive(true);
				btLockLabel.SetActive(true);
			}
			else
			{
				btLock.SetActive(false);
				btLockLabel.SetActive(false);
			}
		}
	}

	private void saveAllData(){
		PlayerPrefs.SetInt("Hair", dataHair);
		PlayerPrefs.SetInt("Hat", dataHat);
		PlayerPrefs.SetInt("Neck", dataNeck);
		PlayerPrefs.SetInt("Shirt", dataShirt);
		PlayerPrefs.SetInt("Pant", dataPant);
		PlayerPrefs.SetInt("Shoes", dataShoes);
		PlayerPrefs.SetInt("bag", databag);
		PlayerPrefs.SetInt("Spacs", dataSpacs);
		PlayerPrefs.SetInt("Weather", dataWeather);
		PlayerPrefs.Save();
	}

	void Update () {
		// The countdown runs only while hair is locked in build index 3. After 10 seconds the
		// label hides, but the lock button stays.
		if(Application.loadedLevel == 3 && lockHair == 1)
		{
			timeLeft -= Time.deltaTime;
			if(timeLeft < 0)
			{
				btLockLabel.SetActive(false);
			}
		}
	}

	//Child
	private int HairCount = 1;
	private int SpacsCount = 1;
	private int ShirtCount = 1;
	private int NeckCount = 1;
	private int PantCount = 1;
	private int ShoeCount = 1;
	private int hatCount = 1;
	private int WeatherCount = 1;
	private int weatherval = 1;
	private int BagCount = 1;

	/// <summary>
	/// While hair is locked, a press unlocks it for good in PlayerPrefs and opens unlockHairURL
	/// without changing the sprite. After that, each press steps to the next sprite.
	/// </summary>
	private void OnChangeHair()
	{
		Hair.SetActive(true);
		if(lockHair == 1)
		{
			Application.OpenURL(unlockHairURL);
			lockHair = 0;
			btLock.SetActive(false);
			btLockLabel.SetActive(false);
			PlayerPrefs.SetInt("lockHair", 0);
		}
		else
		{
			// Trace with 3 sprites: 0→1 shows entry 0, 1→2 shows entry 1, and 2→3 shows entry 2
			// and then wraps to 0. A stored 0 later loads as the last sprite. The shirt, neck,
			// pant and shoe handlers follow the same steps.
			if(dataHair <= HairSprites.Length){
				dataHair = dataHair + 1;
			}
			Hair.GetComponent<SpriteRenderer>().sprite = HairSprites[dataHair-1];
			if(dataHair >= HairSprites.Length){
				dataHair = 0;
			}
		}
	}
	/// <summary>
	/// This cycle has one more state than there are sprites. With 2 sprites, 0→1 and 1→2 show
	/// entries 0 and 1, then 2→3 hides the renderer and stores 0.
	/// </summary>
	private void OnChangeSpacs()
	{
		Spacs.SetActive(true);
		if(dataSpacs <= SpacsSprites.Length){
			dataSpacs = dataSpacs + 1;
		}
		
		Spacs.GetComponent<SpriteRenderer>().enabled = true;
		if(dataSpacs >= SpacsSprites.Length+1){
			Spacs.GetComponent<SpriteRenderer>().enabled = false;
			dataSpacs = 0;
		}
		else{
			Spacs.GetComponent<SpriteRenderer>().sprite = SpacsSprites[dataSpacs-1];
		}
	}
	
	private void OnChangeShirt()
	{
		if(dataShirt <= ShirtSprites.Length){
			dataShirt = dataShirt + 1;
		}
		Shirt.GetComponent<SpriteRenderer>().sprite = ShirtSprites[dataShirt-1];
		if(dataShirt >= ShirtSprites.Length){
			dataShirt = 0;
		}
	}
	
	private void OnChangeNeck()
	{
		if(dataNeck <= NeckSprites.Length){
			dataNeck = dataNeck + 1;
		}
		Neck.GetComponent<SpriteRenderer>().sprite = NeckSprites[dataNeck-1];
		if(dataNeck >= NeckSprites.Length){
			dataNeck = 0;
		}
	}
	
	private void OnChangePant()
	{
		if(dataPant <= PantSprites.Length){
			dataPant = dataPant + 1;
		}
		Pant.GetComponent<SpriteRenderer>().sprite = PantSprites[dataPant-1];
		if(dataPant >= PantSprites.Length){
			dataPant = 0;
		}
	}
	
	private void OnChangeShoes()
	{
		if(dataShoes <= ShoesSprites.Length){
			dataShoes = dataShoes + 1;
		}
		Shoes.GetComponent<SpriteRenderer>().sprite = ShoesSprites[dataShoes-1];
		if(dataShoes >= ShoesSprites.Length){
			dataShoes = 0;
		}
	}

	/// <summary>
	/// Same show-then-hide cycle as Spacs; Hair is also reactivated on every press.
	/// </summary>
	private void OnChangeHat()
	{
		Hat.SetActive(true);
		Hair.SetActive(true);
		
		if(dataHat <= HatSprites.Length){
			dataHat = dataHat + 1;
		}
		Hat.GetComponent<SpriteRenderer>().enabled = true;
		if(dataHat >= HatSprites.Length+1){
			Hat.GetComponent<SpriteRenderer>().enabled = false;
			dataHat = 0;
		}
		else{
			Hat.GetComponent<SpriteRenderer>().sprite = HatSprites[dataHat-1];
		}
	}
	
	/// <summary>
	/// A fixed four-state cycle: values 1 to 3 show entries 0 to 2, and 4 shows entry 3 and stores
	/// 0, so the array needs at least four sprites. A stored value above the array length is not
	/// incremented and falls to default, which shows entry 0.
	/// </summary>
	private void OnChangeWeather()
	{		
		if(dataWeather <= Window_WeatherSprites.Length){
			dataWeather = dataWeather + 1;
		}
		weatherval = dataWeather;
		switch(dataWeather)
		{
		case 1:
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[0];
			break;
		case 2:
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[1];
			break;
		case 3:
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[2];
			break;
		case 4:
			dataWeather = 0;
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[3];
			break;
		default:
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[0];
			break;
		}
		
	}
	
	/// <summary>
	/// A three-state cycle: 1 and 2 show entries 0 and 1, and 3 hides the bag and stores 0. The
	/// renderer is re-enabled first so that the visible states show.
	/// </summary>
	private void OnChangeBag()
	{
		
		if(databag <= bagSprites.Length){
			databag = databag + 1;
		}
		
		bag.GetComponent<SpriteRenderer>().enabled = true;
		
		switch(databag)
		{
		case 1:
			bag.GetComponent<SpriteRenderer>().sprite = bagSprites[0];
			break;
		case 2:
			bag.GetComponent<SpriteRenderer>().sprite = bagSprites[1];
			break;
		case 3:
			databag = 0;
			bag.GetComponent<SpriteRenderer>().enabled = false;
			break;
		default:
			bag.GetComponent<SpriteRenderer>().sprite = bagSprites[0];
			break;
		}
		
	}
	
	public GameObject BackgroundScreen; 
	public GameObject[] GUIObjectsToHide;
	public GameObject[] GUIObjects;


	/// <summary>
	/// Arranges the result screen: moves this object, swaps the GUI sets, then uses the stored
	/// weather to choose the background and particles.
	/// </summary>
	private void OnComplete()
	{

		dataWeather = PlayerPrefs.GetInt("Weather");
		
		Debug.Log("dataWeather=" + dataWeather);
		
		switch(dataWeather)
		{
		case 0:
			Window_Weather.GetComponent<SpriteRenderer>().sprite = Window_WeatherSprites[0];
			break;

			default:

			break;
			
		}
		
		// x is set outright to -180 while y drops 50 from its current value, so each call lowers
		// the object again.
		transform.localPosition = new Vector3(-180,transform.localPosition.y-50,transform.localPosition.z);
		
		foreach(GameObject go in GUIObjectsToHide)
		{
			go.SetActive(false);
		}
		
		foreach(GameObject go in GUIObjects)
		{
			go.SetActive(true);
		}
		
		// Element 0 is switched off again right after the loop, so GUIObjects needs at least one
		// entry.
		GUIObjects[0].SetActive(false);
		
		BackgroundScreen.SetActive(true);
		
		
		// A stored 0 stands for the fourth weather, so it maps to case 4, which shows Particles[1]
		// and background entry 3. Weather 2 sets only a background, with no particles.
		int num=dataWeather;
		
		if(dataWeather == 0) {num = 4;}
		
		switch(num)
		{
		case 1:
			
			Particles[2].SetActive(true);
			
			BackgroundScreen.GetComponent<SpriteRenderer>().sprite = WeatherBackgroundSprites768[0];
			break;
			
		case 2:
			
			BackgroundScreen.GetComponent<SpriteRenderer>().sprite = WeatherBackgroundSprites768[1];
			break;
			
		case 3:
			
			BackgroundScreen.GetComponent<SpriteRenderer>().sprite = WeatherBackgroundSprites768[2];
			
			Particles[0].SetActive(true);
			
			break;
			
		case 4:
			
			Particles[1].SetActive(true);
			
			BackgroundScreen.GetComponent<SpriteRenderer>().sprite = WeatherBackgroundSprites768[3];
			break;
			
		default:
			
			BackgroundScreen.GetComponent<SpriteRenderer>().sprite = WeatherBackgroundSprites768[0];
			break;
			
		}
		
	}
	
	

	/// <summary>
	/// Saving must come before the load, because the next scene's Gamemanager reads these keys in
	/// Start. The goTo methods below repeat this save, ad, load order.
	/// </summary>
	private void startGame(){
		saveAllData();
		Adsmanager.GetComponent<GoogleMobileAdControll>().ShowInterstitial();
		Application.LoadLevel("PlayScene1");
	}

	private void goToPlay2(){
		saveAllData();
		Adsmanager.GetComponent<GoogleMobileAdControll>().ShowInterstitial();
		Application.LoadLevel("PlayScene2");
	}

	private void goToPlay3(){
		saveAllData();
		Adsmanager.GetComponent<GoogleMobileAdControll>().ShowInterstitial();
		Application.LoadLevel("PlayScene3");
	}

	private void goToComplete(){
		saveAllData();
		Adsmanager.GetComponent<GoogleMobileAdControll>().ShowInterstitial();
		Application.LoadLevel("CompleteScene");
	}

	private void goToMainMenu(){
		saveAllData();
		Adsmanager.GetComponent<GoogleMobileAdControll>().ShowInterstitial();
		Application.LoadLevel("MainScene");
	}

	private void moreGame(){
		Application.OpenURL(moregameurl);
	}


}
