/*
 * Holds a card number and tag as a singly linked list node; next starts null.
 */
using System.Text;

namespace BrivaNia
{
    public class CardInfo
    {
        public uint number;
        public StringBuilder tag;
        public CardInfo next;

        public CardInfo(uint number, StringBuilder tag)
        {
            this.number = number;
            this.tag = tag;
            this.next = null;
        }
    }
}
