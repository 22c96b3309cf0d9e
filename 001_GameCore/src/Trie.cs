using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// Prefix tree of words; each node is a Trie holding the letters that may follow.
    /// </summary>
    public class Trie
    {
        private readonly Dictionary<char, Trie> children = new Dictionary<char, Trie>();

        public Trie()
        {
        }

        public Trie(IEnumerable<string> words)
        {
            foreach (string word in words)
            {
                Insert(word);
            }
        }

        public void Insert(string word)
        {
            Trie node = this;
            foreach (char c in word)
            {
                Trie next;
                if (!node.children.TryGetValue(c, out next))
                {
                    next = new Trie();
                    node.children.Add(c, next);
                }
                node = next;
            }
        }

        /// <summary>
        /// -1 when no stored word starts with the prefix; otherwise how many more letters the
        /// longest such word has (0 when the prefix is itself a longest word).
        /// </summary>
        public int GetHeight(string prefix)
        {
            Trie node = this;
            foreach (char c in prefix)
            {
                if (!node.children.TryGetValue(c, out node))
                {
                    return -1;
                }
            }
            return node.GetHeight();
        }

        private int GetHeight()
        {
            int height = 0;
            foreach (Trie child in children.Values)
            {
                int childHeight = child.GetHeight() + 1;
                if (childHeight > height)
                {
                    height = childHeight;
                }
            }
            return height;
        }
    }
}
