/*
 * Serializable pair of a currency id and an integer amount; the parameterless constructor leaves
 * id null and amount 0.
 */
using System;

namespace FenteRa.Currencies
{
    [Serializable]
    public class Currency
    {
        public string id;
        public int amount;
        
        public Currency(string id, int amount)
        {
            this.id = id;
            this.amount = amount;
        }

        public Currency()
        {
        }

        public override string ToString()
        {
            // Prints the id and amount separated by a space, e.g. "gems 50".
            return $"{id} {amount}";
        }
    }
}
