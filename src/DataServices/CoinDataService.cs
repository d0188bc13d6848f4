using System;
using Infrastructure;
using Utilities;

namespace DataServices
{
    /// <summary>
    /// The player's coins, kept in PlayerSaveData.PlayerCoin. Every change is reported through
    /// CoinAmountChanged with the new balance.
    /// </summary>
    public class CoinDataService : Singleton<CoinDataService>
    {
        #region properties

        public Action<int> CoinAmountChanged { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// The source and sink names tell where coins come from or go to; they change no amount.
        /// </summary>
        public void IncreasePlayerCoin(int amount, string sourceName, bool needSave = false)
        {
            ChangePlayerCoin(amount, needSave);
        }

        public void DecreasePlayerCoin(int amount, string sinkName, bool needSave)
        {
            ChangePlayerCoin(-amount, needSave);
        }

        public void GetPlayerCoin(Action<int> callback)
        {
            callback?.Invoke(Singleton<GameManager>.Instance.PlayerSaveData.PlayerCoin);
        }

        private void ChangePlayerCoin(int amount, bool needSave)
        {
            Singleton<GameManager>.Instance.PlayerSaveData.PlayerCoin += amount;
            if (needSave)
                Singleton<GameDataService>.Instance.SaveProgress();
            CoinAmountChanged?.Invoke(Singleton<GameManager>.Instance.PlayerSaveData.PlayerCoin);
        }

        #endregion
    }
}
