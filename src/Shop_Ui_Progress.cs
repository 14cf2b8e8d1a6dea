/*
 * Drives the pack shop. Start builds one selectable text entry per car group from a template,
 * prices each entry, and shows the stored gem count. Selecting an entry shows only that car group
 * along with its price and buy button. Buying spends gems, saves them, and marks the pack owned in
 * PlayerPrefs. The car groups come from Manager_Shop, whose Awake must already have run.
 */
using UnityEngine;
using UnityEngine.UI;
public class Shop_Ui_Progress : MonoBehaviour
{

    public static Shop_Ui_Progress instance;

    public GameObject ItemList;
    public Text sTextPack;
    public GameObject sContentTextPack;
    public Text sTextMyGem;
    public Text sTextPriceGem;
    public GameObject sPanel_NotEnoughtGem;
    public Button sButtonBuy;
    public GameObject sButtonHome;
    public GameObject sMenuGame;
    int mPackCurrent;
    GameObject[] mListCars;
    /// <summary>
    /// Shop entry i pairs with car group i; slot 0 is the template text itself.
    /// </summary>
    GameObject[] mListCarsShop;
    int mGemPrice;

    void Awake()
    {
       instance=this;
    }

    void Start()
    {
        mListCars = Manager_Shop.sInstance.CarGroupList;
        mListCarsShop = new GameObject[8];
        mListCarsShop[0]=sTextPack.gameObject;
        mPackCurrent = 0;

        PlayerPrefs.SetInt(Global_Settings.Global_Item+0, 1);
       
        LoadTextMyGem();
        LoadTextPriceGem(0);
        CreateTextPack();
    }
    void OnEnable()
    {
        // Both run one second after the shop opens; ShowButtonBuy reselects the current pack to
        // refresh the groups, price and buy button.
        Invoke("OpenItemList",1f);
        Invoke("ShowButtonBuy",1f);

    }

    void OpenItemList()
    {
        ItemList.SetActive(true);
      Plugin.AdmobController.instance.hideBanner();

    }

    void CreateTextPack()
    {
        // Starts at 1 because group 0 uses the template; each clone gets Id i, so its ChoosePack
        // selects group i.
        for(int i=1;i<mListCars.Length;i++)
        {
            Text mTextTemp=Instantiate(sTextPack);
            mTextTemp.name= mListCars[i].GetComponent<Item_Name>().Name;
            mTextTemp.GetComponent<Item_Name>().Id=i;
            mTextTemp.text=mTextTemp.name;
            mTextTemp.transform.SetParent(sContentTextPack.transform,false);
            // Entries 1 to 5 cost 500 and entries 6 and above cost 1000; the template keeps its
            // own Price.
            if(i>=6)
            {
                mTextTemp.GetComponent<Item_Name>().Price=1000;
            }

            else
            {
                mTextTemp.GetComponent<Item_Name>().Price=500;

            }
            mListCarsShop[i]=mTextTemp.gameObject;
        }
    }

    public void ProgressIdPack(int Id)
    {
        mPackCurrent=Id;
        for(int i=0;i<mListCars.Length;i++)
        {
            mListCars[i].SetActive(false);
        }
        mListCars[Id].SetActive(true);
        LoadTextPriceGem(Id);
        CheckButtonUnlock(Id);
    }

    void LoadTextMyGem()
    {
        // Reloads coins from PlayerPrefs before showing them, so the label matches what
        // ButtonBuyPack saved.
        Game_Manager.sInstance.Coins = PlayerPrefs.GetInt(Global_Settings.Global_Gems);
        sTextMyGem.text = Game_Manager.sInstance.Coins +" x";
    }

    void LoadTextPriceGem(int Id)
    {
        mGemPrice=mListCarsShop[Id].GetComponent<Item_Name>().Price;
        sTextPriceGem.text=mGemPrice+"";
    }
    
    public void ButtonBuyPack()
    {
        if(Game_Manager.sInstance.Coins>=mGemPrice){
            Game_Manager.sInstance.Coins-=mGemPrice;
            // Gems are saved immediately, not only at pause or quit.
            PlayerPrefs.SetInt(Global_Settings.Global_Gems,Game_Manager.sInstance.Coins);
            PlayerPrefs.SetInt(Global_Settings.Global_Item+mPackCurrent,1);
            Debug.Log("gem = "+Game_Manager.sInstance.Coins);
            LoadTextMyGem();
            Manager_Sound.sInstance.Effect_Buy_Item();
        }
        else{
         sPanel_NotEnoughtGem.SetActive(true);
        }
        // Runs either way, so the buy button disappears after a purchase.
        CheckButtonUnlock(mPackCurrent);
   }
   void CheckButtonUnlock(int Id)
   {
        // A missing key reads 0, so unowned packs show the buy button.
        int mCheck=PlayerPrefs.GetInt(Global_Settings.Global_Item+Id);
        if(mCheck==1)
        {
            sButtonBuy.gameObject.SetActive(false);
        }
        else
        {
            sButtonBuy.gameObject.SetActive(true);
        }
   }

   void Deactive()
   {
      Plugin.AdmobController.instance.showBanner();

     sButtonBuy.gameObject.SetActive(false);
     gameObject.SetActive(false);
   }

   void ShowButtonBuy()
   {
    ProgressIdPack(mPackCurrent);
   }
  public void PlayAgain()
  {
    Plugin.AdmobController.instance.showBanner();
    Manager_Shop.sInstance.HideCarGroup();
    sMenuGame.SetActive(true);
  }
}
