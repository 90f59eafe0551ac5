// Stand-in for the C1.Framework element library: the child list of an element.
using System.Collections;

namespace C1.Framework
{
    public class ElementList : ArrayList
    {
        private readonly Element owner;

        internal ElementList(Element owner)
        {
            this.owner = owner;
        }

        public new Element this[int index] => (Element)base[index];

        public override int Add(object value)
        {
            int i = base.Add(value);
            ((Element)value).Parent = owner;
            owner.SetDirty();
            return i;
        }

        public override void Insert(int index, object value)
        {
            base.Insert(index, value);
            ((Element)value).Parent = owner;
            owner.SetDirty();
        }

        public override void Remove(object value)
        {
            int i = IndexOf(value);
            if (i >= 0)
            {
                RemoveAt(i);
            }
        }

        public override void RemoveAt(int index)
        {
            var e = this[index];
            base.RemoveAt(index);
            e.Parent = null;
            owner.SetDirty();
        }

        public override void Clear()
        {
            foreach (Element e in this)
            {
                e.Parent = null;
            }
            base.Clear();
            owner.SetDirty();
        }
    }
}
