/*
 * Drives the cube selection panel. setLockState looks up the cube at CubesManager's current index
 * and its config entry, then shows at most one action: select if the player owns it, a price
 * button if it can be bought, or the lock button with an unlock hint. Every purchase button leads
 * to onPurchase, which passes _curCubeData to GachaManager, so setLockState must have run first.
 * Selecting saves the cube and starts a game, a successful purchase hands over to the gacha
 * screen, and closing returns to the game UI and the daily task panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

namespace MagicCube
{
    public class CubeUI : BaseUI
    {
        public Button selectBtn;

        public Button closeBtn;

        public Button lockBtn;

        /// <summary>
        /// The three purchase buttons share one handler; which one is visible depends on the cube's
        /// cost fields in SetPrice.
        /// </summary>
        public Button puchseBtn_rmb;

        public Button puchseBtn_activeCoin;

        public Button puchseBtn_coin;

        public Text desLable;

        public Text unlockLable;

        /// <summary>
        /// Text colour of the coin button's label as it is in Start; SetPrice puts it back on the
        /// coin and active-coin labels when the player can afford the price, after red may have
        /// been applied.
        /// </summary>
        Color prizeColor;
        /// <summary>
        /// Set only by setLockState and read by SetPrice, onPurchase and onPurchaseSuccess; it
        /// stays null until setLockState has run.
        /// </summary>
        private MagicCube.Data.CubeItem _curCubeData;

        // Use this for initialization
        void Start()
        {
            selectBtn.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIClickSound();
                onSelect();
            });
            closeBtn.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIClickSound();
                onClose();
            });
            lockBtn.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIBackSound();
                onLock();
            });
            puchseBtn_rmb.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIBackSound();
                onPurchase();
            });
            puchseBtn_coin.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIBackSound();
                onPurchase();
            });
            puchseBtn_activeCoin.onClick.AddListener(() =>
            {
                PersistentSingleton<CommonSound>.Instance.PlayUIBackSound();
                onPurchase();
            });

            lockBtn.gameObject.SetActive(false);
            selectBtn.gameObject.SetActive(true);
            puchseBtn_rmb.gameObject.SetActive(false);
            puchseBtn_coin.gameObject.SetActive(false);
            // Read here, before SetPrice has changed any label colour.
            prizeColor = puchseBtn_coin.GetComponentInChildren<Text>().color;
        }

        /// <summary>
        /// Opens the panel, starts the cube showcase in CubesManager and removes the banner ad
        /// while the panel is open.
        /// </summary>
        public void open()
        {
            base.open();
            PersistentSingleton<UIManager>.Instance.UIScaleTo(closeBtn.gameObject, 0.5f);
            CubesManager.Instance.open();
            PersistentSingleton<AdmobManager>.Instance.RemoveBanner();
        }

        private void HideAllTrans()
        {
            lockBtn.gameObject.SetActive(false);
            puchseBtn_rmb.gameObject.SetActive(false);
            puchseBtn_activeCoin.gameObject.SetActive(false);
            puchseBtn_coin.gameObject.SetActive(false);
            unlockLable.gameObject.SetActive(false);
            selectBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns whether the player owns the current cube. It can be called again for each cube,
        /// because it hides every action control before it picks one.
        /// </summary>
        public bool setLockState()
        {
            int id = CubesManager.Instance.getCubeIDByIndex();
            bool hasCube = GameManager.Instance.player.hasCube(id);
            _curCubeData = PersistentSingleton<ConfigManager>.Instance.getCubeItemByID(id);
            // Without this reset, controls left from the previous cube would stay visible next to
            // the new one.
            HideAllTrans();
            if (hasCube)
            {
                selectBtn.gameObject.SetActive(true);
            }
            else if (_curCubeData.unlockType == 0)
            {
                //金币方块或者RMB方块
                SetPrice();
            }
            else if (_curCubeData.unlockType == 1)
            {
                lockBtn.gameObject.SetActive(true);
                SetUnlockDes(PersistentSingleton<LanguageManager>.Instance.getLanguage(_curCubeData.purchaseTip));
            }
            else if (_curCubeData.unlockType == 2)
            {
                // For example, with unlockValue 500 a best score of 320 shows the lock, while a
                // best score of 500 goes to SetPrice.
                if (GameManager.Instance.player.maxScore >= _curCubeData.unlockValue)
                {
                    SetPrice();
                }
                else
                {
                    lockBtn.gameObject.SetActive(true);

                    // Each "%" in the localized tip becomes the required score, so a tip such as
                    // "Reach % points" reads "Reach 500 points".
                    string str = PersistentSingleton<LanguageManager>.Instance.getLanguage(_curCubeData.purchaseTip).Replace("%", _curCubeData.unlockValue.ToString());
                    SetUnlockDes(str);
                }
                //达到最高分数解锁方块


            }
            // UIScaleTo(0.5f) runs on all five action controls, whether or not this pass made them
            // visible.
            PersistentSingleton<UIManager>.Instance.UIScaleTo(puchseBtn_rmb.gameObject, 0.5f);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(puchseBtn_coin.gameObject, 0.5f);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(puchseBtn_activeCoin.gameObject, 0.5f);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(lockBtn.gameObject, 0.5f);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(selectBtn.gameObject, 0.5f);

            return hasCube;
        }

        /// <summary>
        /// Picks one currency in a fixed order: a real-money price if MMCost &gt; 0, else active
        /// coins if activeCoinCost &gt; 0, else gold if CoinCost &gt;= 0. If none of these holds,
        /// no price button is shown.
        /// </summary>
        private void SetPrice()
        {
            if (_curCubeData.MMCost > 0)
            {
                puchseBtn_rmb.gameObject.SetActive(true);
                puchseBtn_rmb.GetComponentInChildren<Text>().text = "￥ " + _curCubeData.MMCost.ToString();
            }
            else if (_curCubeData.activeCoinCost > 0)
            {
                var lable = puchseBtn_activeCoin.GetComponentInChildren<Text>();
                puchseBtn_activeCoin.gameObject.SetActive(true);
                lable.text = _curCubeData.activeCoinCost.ToString();
                // Example: a cost of 30 against a balance of 20 shows "30" in red, and a balance
                // of 30 or more shows it in prizeColor.
                if (GameManager.Instance.player.activeCoint < _curCubeData.activeCoinCost)
                {
                    lable.color = Color.red;
                }
                else
                {
                    lable.color = prizeColor;
                }
            }
            else if (_curCubeData.CoinCost >= 0)
            {
                // A CoinCost of 0 still shows the gold button, labelled "0".
                var lable = puchseBtn_coin.GetComponentInChildren<Text>();
                puchseBtn_coin.gameObject.SetActive(true);
                puchseBtn_coin.GetComponentInChildren<Text>().text = _curCubeData.CoinCost.ToString();
                if (GameManager.Instance.player.gold < _curCubeData.CoinCost)
                {
                    lable.color = Color.red;
                }
                else
                {
                    lable.color = prizeColor;
                }
            }
        }

        private void SetUnlockDes(string des)
        {
            unlockLable.text = des;
            PersistentSingleton<UIManager>.Instance.UIScaleTo(unlockLable.gameObject, 0.5f);
            unlockLable.gameObject.SetActive(true);
        }

        public void setDes(string str)
        {
            desLable.text = str;
            PersistentSingleton<UIManager>.Instance.UIScaleTo(desLable.gameObject, 0.5f);
        }
        /// <summary>
        /// Stores the cube at the current index as the player's cube and saves, then starts a game.
        /// Players whose best score is still 0 get startFirstGame.
        /// </summary>
        private void onSelect()
        {
            close();
            int id = CubesManager.Instance.getCubeIDByIndex();
            GameManager.Instance.player.setCubeID(id);
            GameManager.Instance.saveData();
            CubesManager.Instance.close();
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
        /// Hands the cube chosen in setLockState to GachaManager along with the success and failure
        /// callbacks; this panel only changes further in onPurchaseSuccess.
        /// </summary>
        private void onPurchase()
        {
            GachaManager.Instance.GachaCube(_curCubeData, true, onPurchaseSuccess, onPurchaseFail);
        }

        /// <summary>
        /// Counts the gacha for statistics and achievements, closes this panel and the showcase,
        /// then opens the gacha screen with the cube's share rebate shown on it.
        /// </summary>
        public void onPurchaseSuccess()
        {
            GameManager.Instance.player.statistics.AddGachaCount(1);
            PersistentSingleton<AchievementManager>.Instance.SubmitByType(AchievementType.Gacha);
            UIManager.Instance.cubeUI.close();
            CubesManager.Instance.close();
            UIManager.Instance.gachaUI.SetShareLable(_curCubeData.shareRabateCoin);
            UIManager.Instance. gachaUI.open();
            GachaManager.Instance.open();
        }

        public void onPurchaseFail()
        {
        }


        void onLock()
        {
        }

        /// <summary>
        /// Undoes what open set up: the showcase is closed, and the game UI, daily task panel and
        /// active-coin display come back.
        /// </summary>
        void onClose()
        {
            close();
            UIManager.Instance.gameUI.open();
            UIManager.Instance.dailyTaskUI.open();
            UIManager.Instance.assetUI.SetACoinEnable(true);
            CubesManager.Instance.close();
        }

    }
}
