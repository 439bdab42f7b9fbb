/*
 * Restricts an Entry to numeric input, with an optional mask. On each text change the handler
 * first normalises the decimal separator. It then removes the last character if Utility.EsNumero
 * rejects the text. Only text that passes goes on to the same literal-insertion and overflow rules
 * used by MaskedBehavior. Every assignment that changes entry.Text raises TextChanged again, so
 * each changed value is checked afresh.
 */
using BrariTor.Helpers;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BrariTor.Models
{
    public class NumericBehavior : Behavior<Entry>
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
        /// Mask characters other than 'X' become literals keyed by their index. A null or empty
        /// mask leaves _positions null, which skips the mask step.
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

            // Text set to null, as when a form is cleared, has nothing to check.
            if (entry.Text == null)
            {
                return;
            }

            // A lone separator is cleared. Otherwise a comma becomes the decimal point, so "1,5"
            // turns into "1.5". Once a point is present, commas are dropped instead, so "1.000,5"
            // becomes "1.0005".
            if (entry.Text.Equals(",") || entry.Text.Equals("."))
            {
                entry.Text = "";
            }
            else if (!entry.Text.Contains("."))
            {
                entry.Text = entry.Text.Replace(",", ".");
            }
            else
            {
                entry.Text = entry.Text.Replace(",", "");
            }

            var text = entry.Text;

            // Dropping the last character undoes a rejected character typed at the end. Empty text
            // that fails the check stays empty.
            if (!Utility.EsNumero(text))
            {
                if (text.Length > 0)
                {
                    entry.Text = text.Remove(text.Length - 1);
                }
                else{
                    entry.Text = "";
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(text) || _positions == null)
                {
                    return;
                }

                // Text longer than Mask loses its final character, and that change runs the whole
                // check again.
                if (text.Length > _mask.Length)
                {
                    entry.Text = text.Remove(text.Length - 1);
                    return;
                }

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
}
