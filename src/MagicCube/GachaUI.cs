/*
 * Shows the gacha screen. open resets it to a state where only the gacha button is visible, with
 * the share and select buttons, the description and the share image hidden. Other code fills it
 * through setCost, setDes, ShowBtns, SetShareImg, SetShareLable, setTip and setGachaEnable. Select
 * stores the drawn cube through GachaManager and starts a game. Share pays any rebate coins and
 * shares the saved gacha image. Home closes back to the game UI and the daily task panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MoreMountains.Tools;
using MagicCube.Data;

namespace MagicCube
{
    public class GachaUI : BaseUI
    {

        public Button homeBtn;

        public Button gachaBtn;

        public Button shareBtn;

        public Button selectBtn;

        public Text desLable;

        public Text costLable;

        Color costLableColor;

        public Text tipLabe;
        public RawImage shareImg;
        public GameObject shareImgStartPos;
        public GameObject shareImgEndPos;
        public Texture2D ShareTexture; 
        public Text ShareLable;

        static UnityAction cb;

        // Use this for initialization
        void Start()
        {
            homeBtn.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIClickSound();
                onHomeBtnClick();
            });
            // This listener only plays the gacha sound.
            gachaBtn.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIGachaSound();
            });
            shareBtn.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIClickSound();
                ShareBtnClick();
            });
            selectBtn.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIClickSound();
                SelectBtnClick();
            });
            costLableColor = costLable.color; 
        }
        /// <summary>
        /// The cost shows in yellow if the player can afford it and in red if not.
        /// </summary>
        public void setCost(int cost, bool enough)
        {
            costLable.text = cost.ToString();
            if (enough)
            {
                costLable.color = Color.yellow;
            }
            else
            {
                costLable.color = Color.red;
            }
        }

        /// <summary>
        /// Calls base.close rather than close, so the game UI and daily task panel do not reopen
        /// while a game is starting.
        /// </summary>
        void SelectBtnClick()
        {
            GachaManager.Instance.selectCube();
            base.close();
            GachaManager.Instance.close();
            desLable.gameObject.SetActive(false);
            UIManager.Instance.assetUI.SetACoinEnable(false);

            if (GameManager.Instance.player.maxScore > 0)
            {
                LevelManager.Instance.startGame();
            }
            else
            {
                LevelManager.Instance.startFirstGame();
            }
            GameManager.Instance.LoadReliveVideo();
        }

        /// <summary>
        /// Looks up the config of GachaManager.cubeID. Any positive shareRabateCoin is added to
        /// gold before the image at persistentDataPath/gacha.jpg is shared.
        /// </summary>
        void ShareBtnClick()
        {
            CubeItem item = PersistentSingleton<ConfigManager>.Instance.getCubeItemByID(GachaManager.Instance.cubeID);
            if (item != null)
            {
                string share_words = PersistentSingleton<LanguageManager>.Instance.getLanguage(item.des);
                string save_words = PersistentSingleton<LanguageManager>.Instance.getLanguage(item.des);
                if (item.shareRabateCoin > 0)
                {
                    GameManager.Instance.addGold(item.shareRabateCoin, true);
                    PersistentSingleton<UIManager>.Instance.assetUI.setGoldAdd(item.shareRabateCoin);
                    PersistentSingleton<SoundManager>.Instance.playGoldSound();
                }
                PersistentSingleton<ShareSDKManager>.Instance.ShareImage(share_words, save_words, Application.persistentDataPath + "/gacha.jpg");
                LevelManager.Instance.processTaskShare();
                // Hiding the button means the rebate can only be collected again after ShowBtns
                // shows it.
                shareBtn.gameObject.SetActive(false);
                
            }
            else
            {
                Debug.LogError("the share cube data is null");
            }
        }

        /// <summary>
        /// Starts the image at shareImgStartPos at three times its size with no rotation. Over one
        /// second it moves to shareImgEndPos and shrinks to normal size, and over five seconds it
        /// turns to the end rotation plus a full 360° on z.
        /// </summary>
        public void SetShareImg(Texture2D texture)
        {
            ShareTexture = texture;
            shareImg.gameObject.SetActive(true);
            shareImg.transform.position = shareImgStartPos.transform.position;
            shareImg.transform.localScale = new Vector3(3, 3, 3);
            shareImg.transform.rotation = Quaternion.Euler(0,0,0);

            iTween.MoveTo(shareImg.gameObject, shareImgEndPos.transform.position, 1.0f);
            iTween.ScaleTo(shareImg.gameObject, Vector3.one, 1.0f);
            iTween.RotateTo(shareImg.gameObject, shareImgEndPos.transform.rotation.eulerAngles + new Vector3(0,0,360), 5.0f);

            shareImg.texture = texture; 

        }

        /// <summary>
        /// Example: a count of 20 gives the localized coin text followed by "+20"; a count of 0 or
        /// less hides the label.
        /// </summary>
        public void SetShareLable(int count)
        {
            ShareLable.text = PersistentSingleton<LanguageManager>.Instance.getLanguage("GameOverUI.coin") + "+" + count.ToString();
            ShareLable.gameObject.SetActive(count>0);
        }

        public void setDes(string des)
        {

            desLable.text = des;
            desLable.gameObject.SetActive(true);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(homeBtn.gameObject, 0.5f);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(selectBtn.gameObject, 0.5f);

        }
        public void ShowBtns()
        {
            shareBtn.gameObject.SetActive(true);
            homeBtn.gameObject.SetActive(true);
            selectBtn.gameObject.SetActive(true);
        }

        public void setTip(string tip)
        {
            tipLabe.text = tip;
            tipLabe.gameObject.SetActive(true);
        }

        public void open()
        {
            base.open();
            PersistentSingleton<UIManager>.Instance.UIScaleTo(gachaBtn.gameObject, 0.5f);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(homeBtn.gameObject, 0.5f);
            gachaBtn.gameObject.SetActive(true);
            shareBtn.gameObject.SetActive(false);
            selectBtn.gameObject.SetActive(false);
            GachaManager.Instance.open();
            desLable.gameObject.SetActive(false);
            shareImg.gameObject.SetActive(false);
            PersistentSingleton<AdmobManager>.Instance.RemoveBanner();

        }

        /// <summary>
        /// Leaving this screen closes GachaManager and brings back the game UI and the daily task
        /// panel.
        /// </summary>
        public void close()
        {
            base.close();
            GachaManager.Instance.close();
            UIManager.Instance.gameUI.open();
            UIManager.Instance.dailyTaskUI.open();
            desLable.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the gacha button and the "Gacha.Click" tip when value is true; otherwise it hides
        /// the button and shows the "Gacha.OwnerAll" tip.
        /// </summary>
        public void setGachaEnable(bool value)
        {
            this.gachaBtn.gameObject.SetActive(value);
            if (value)
            {
                setTip(PersistentSingleton<LanguageManager>.Instance.getLanguage("Gacha.Click"));
            }
            else
            {
                setTip(PersistentSingleton<LanguageManager>.Instance.getLanguage("Gacha.OwnerAll"));
            }
        }

        void onHomeBtnClick()
        {
            close();
        }
    }
}
