/*
 * Applies a fixed-format mask to an Entry. Setting Mask records every character that is not 'X' as
 * a literal at its index. 'X' positions accept any character. On each text change the handler
 * inserts missing literals and trims text that runs past the mask. Each assignment that changes
 * entry.Text raises TextChanged again, so the handler keeps running until the text stops changing.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace BrariTor.Models
{
    public class MaskedBehavior : Behavior<Entry>
    {
        private string _mask = "";
        public string Mask
        {
            get { return _mask; }
            set
            {
                _mask = value;
                SetPositions();
            }
        }

        private IDictionary<int, char> _positions;

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;

            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;

            base.OnDetachingFrom(entry);
        }

        /// <summary>
        /// With the mask "XX-XX" this builds {2:'-'}. A null or empty mask sets the map to null,
        /// and the handler then does nothing.
        /// </summary>
        private void SetPositions()
        {
            if (string.IsNullOrEmpty(Mask))
            {
                _positions = null;
                return;
            }

            _positions = new Dictionary<int, char>();
            for (int i = 0; i < Mask.Length; i++)
            {
                if (Mask[i] != 'X')
                {
                    _positions.Add(i, Mask[i]);
                }
            }
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var entry = sender as Entry;
            var text = entry.Text;

            if (string.IsNullOrWhiteSpace(text) || _positions == null)
            {
                return;
            }

            // Only the final character is dropped here. The reassignment runs the handler again,
            // which re-checks the shortened text.
            if (text.Length > _mask.Length)
            {
                entry.Text = text.Remove(text.Length - 1);
                return;
            }

            // With the mask "XX-XX", typing "123" becomes "12-3". Pasting "12345" becomes
            // "12-345", and the next pass trims it to "12-34".
            foreach (var position in _positions)
            {
                if (text.Length >= (position.Key + 1))
                {
                    var value = position.Value.ToString();
                    if (text.Substring(position.Key, 1) != value)
                    {
                        text = text.Insert(position.Key, value);
                    }
                }
            }
            
            if (entry.Text != text)
            {
                entry.Text = text;
            }
        }
    }
}
