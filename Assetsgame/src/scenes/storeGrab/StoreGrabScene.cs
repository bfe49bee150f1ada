/*
 * Shows one award that has already been granted and lets the player grab it or, for an item, make
 * it active. The constructor sorts the award into item or currency and builds the model the view
 * reads; the model's grab and select clicks call back into this scene. Grabbing, by button or
 * back, launches the currency flight for currencies only, then refreshes the amounts and then runs
 * the caller's onGrab.
 */
using System;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.model.shared.award;
using Assets.game.scenes.collection;
using Assets.game.views.storeGrab;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.storeGrab {
    /// <summary>
    /// Shows an award the caller has already granted. Grab lets the currency fly into the header
    /// and closes; select activates a won item.
    /// </summary>
    internal class StoreGrabScene : SingleViewScene<StoreGrabView, IStoreGrabModel> {
        /// <summary>
        /// Resolved once, when the scene is built; CollectionCells reads it to find and change the
        /// active cell.
        /// </summary>
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly AwardDef m_award;
        private readonly Action m_onGrab;
        private readonly bool m_overlay;
        private readonly bool m_isItem;

        public StoreGrabScene(IAppRouter router, string title, AwardDef award, Action onGrab, bool overlay) : base(router) {
            m_award = award;
            m_onGrab = onGrab;
            m_overlay = overlay;
            // Only Knife, Character and Box count as items. Any other type is shown as currency:
            // icon key and amount are filled in, there is no item sprite, select is unselectable,
            // and grab launches the currency flight.
            m_isItem = award.type == AwardType.Knife || award.type == AwardType.Character || award.type == AwardType.Box;
            // selectType is a function, so it reads the active cell each time. With an active key
            // equal to award.awardKey it gives Selected, otherwise CanSelect. After select
            // activates this award it gives Selected.
            CreateView(Defines.UI.StoreGrab, new Model(Grab, () => CollectionCells.Activate(m_account, award)) {
                title = Atom.Value(title),
                currencyIcon = Atom.Value(m_isItem ? string.Empty : AwardUtils.GetAwardTypeKey(award.type)),
                currencyAmount = Atom.Value(m_isItem ? string.Empty : award.amount.ToString()),
                itemIcon = Atom.Value(m_isItem ? Locator.Resolve<ResourcesService>().LoadSprite(Locator.Resolve<ItemRepo>().GetItem(award).icon) : null),
                selectType = Atom.Func(() => !m_isItem ? SelectType.Unselectable
                    : CollectionCells.Active(m_account, award.type).value == award.awardKey ? SelectType.Selected
                    : SelectType.CanSelect)
            });
        }

        /// <summary>
        /// Over another screen the header stays as it is; on its own the grab has no back button.
        /// </summary>
        protected override bool? backButtonVisible { get { return m_overlay ? (bool?)null : false; } }

        /// <summary>
        /// Back does the same as grab, so the currency flight and the onGrab callback still run.
        /// </summary>
        protected override void OnBack() {
            Grab();
        }

        private void Grab() {
            if (!m_isItem) {
                // The currency flies from the view's anchored position.
                SimulateCurrency(AwardUtils.GetAwardTypeKey(m_award.type), m_award.amount, view.rectTransform.anchoredPosition);
            }
            UpdateAmounts();
            // onGrab runs last, after the amounts are refreshed.
            m_onGrab.TryInvoke();
        }

        private class Model : IStoreGrabModel {
            private readonly Action m_grab;
            private readonly Action m_select;

            public Model(Action grab, Action select) {
                m_grab = grab;
                m_select = select;
            }

            public IAtom<string> title { get; set; }
            public IAtom<string> currencyIcon { get; set; }
            public IAtom<string> currencyAmount { get; set; }
            public IAtom<Sprite> itemIcon { get; set; }
            public IAtom<SelectType> selectType { get; set; }

            public void OnGrabClick() { m_grab(); }

            public void OnSelectClick() { m_select(); }
        }
    }
}
