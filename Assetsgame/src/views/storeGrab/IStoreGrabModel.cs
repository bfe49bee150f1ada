/*
 * Grab dialog model with title, currency icon and amount texts, an item sprite, a SelectType atom,
 * and grab and select click handlers.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.storeGrab {
    public interface IStoreGrabModel {
        IAtom<string> title { get; }
        IAtom<string> currencyIcon { get; }
        IAtom<string> currencyAmount { get; }
        IAtom<Sprite> itemIcon { get; }
        IAtom<SelectType> selectType { get; }

        void OnGrabClick();
        void OnSelectClick();
    }
}
