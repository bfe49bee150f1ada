/*
 * Reads a new account's starting values and the roulette fee tables once from the parsed account
 * config. Each field takes the key named beside it, for example m_initialGold from "gold" and
 * m_rouletteGoldFee from "roulette_gold_fee".
 */
using OEPFramework;

namespace Assets.game.logic.account.local
{
    /// <summary>
    /// A new account's starting values and the roulette fees, from Account.json. A fee index
    /// steps through its fee array, one step per spin.
    /// </summary>
    public sealed class LocalAccountSettings
    {
        public int m_initialGold;
        public int m_initialTickets;
        /// <summary>
        /// These are the starting positions in the fee arrays below. With an index of 0 and
        /// roulette_gold_fee [0, 50, 100], the first spin costs 0 gold and the next costs 50.
        /// </summary>
        public int m_initialSpinGoldFeeIndex;
        public int m_initialSpinTicketFeeIndex;
        /// <summary>
        /// These fields hold the keys of the starting active knife, character and box. The arrays
        /// below list the starting knives, characters, boxes, levels, chapters and revealed sets.
        /// </summary>
        public string m_initialActiveKnife;
        public string m_initialActiveCharacter;
        public string m_initialActiveBox;
        public string[] m_initialKnives;
        public string[] m_initialCharacters;
        public string[] m_initialBoxes;
        public string[] m_initialLevels;
        public string[] m_initialChapters;
        public string[] m_initialRevealedSets;
        public int[] m_rouletteGoldFee;
        public int[] m_rouletteTicketFee;

        public LocalAccountSettings(RawNode config)
        {
            m_initialGold = config.GetInt("gold");
            m_initialTickets = config.GetInt("tickets");
            m_initialSpinGoldFeeIndex = config.GetInt("spin_gold_fee_index");
            m_initialSpinTicketFeeIndex = config.GetInt("spin_ticket_fee_index");
            m_initialActiveKnife = config.GetString("active_knife");
            m_initialActiveCharacter = config.GetString("active_character");
            m_initialActiveBox = config.GetString("active_box");
            m_initialKnives = config.GetStringArray("knives");
            m_initialCharacters = config.GetStringArray("characters");
            m_initialBoxes = config.GetStringArray("boxes");
            m_initialLevels = config.GetStringArray("levels");
            m_initialChapters = config.GetStringArray("chapters");
            m_initialRevealedSets = config.GetStringArray("revealed_sets");
            m_rouletteGoldFee = config.GetIntArray("roulette_gold_fee");
            m_rouletteTicketFee = config.GetIntArray("roulette_ticket_fee");
        }
    }
}
