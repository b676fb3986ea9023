/*
 * A singleton that calls Tick, with the frame's delta time, on every registered ticker each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils.Singletons;

namespace UpdateTick {
    public class UpdateTickManager : Singleton<UpdateTickManager>
    {
        [SerializeField]
        List<IUpdateTick> UpdateTickers = new List<IUpdateTick>();

        public void AddTicker(IUpdateTick ticker)
        {
            UpdateTickers.Add(ticker);
        }

        public void RemoveTicker(IUpdateTick ticker)
        {
            UpdateTickers.Remove(ticker);
        }

        void Update()
        {
            // Iterates a copy, so tickers may add or remove tickers during Tick without breaking
            // the loop; a ticker added twice ticks twice.
            foreach (var ticker in UpdateTickers.ToArray())
                ticker.Tick(Time.deltaTime);
        }
    }
}
