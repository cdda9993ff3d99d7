/*
 * Window that fills the shared static table tab_value from a level typed into LC and one of eight
 * type radio buttons, then closes and asks its owner window to refresh. Each level and type pair
 * sets fm, t, E and w, and the level alone sets FC. Values stay in tab_value after the window is
 * gone, so a later refresh or another instance sees the last confirmed choice.
 */
using Telaio_equivalente.Objects;

using System.Windows;
using System.Windows.Controls;

namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per parametri_ntc18.xaml
    /// </summary>
    public partial class Parametri_NTC18 : Window
    {
        /// <summary>
        /// Static, so every instance and the owner share one table, and an unmatched choice leaves
        /// its earlier values in place.
        /// </summary>
        public static TabellaC85I tab_value = new TabellaC85I();
        public Parametri_NTC18()
        {
            InitializeComponent();
        }
        private void Conferma_click(object sender, RoutedEventArgs e)
        {

            string LC_l = LC.Text;
            // "type" marks no selection; in that case none of the pairs below match, and fm, t, E
            // and w keep their previous values.
            string type = "type";

            // These are separate ifs, not else-if, so if more than one box were checked, the last
            // one in this list wins.
            if (m_p_d.IsChecked == true)
                type = "m_p_d";
            if (m_c_s.IsChecked == true)
                type = "m_c_s";
            if (m_p_s.IsChecked == true)
                type = "m_p_s";
            if (m_i_p.IsChecked == true)
                type = "m_i_p";
            if (m_c_r.IsChecked == true)
                type = "m_c_r";
            if (m_b_l.IsChecked == true)
                type = "m_b_l";
            if (m_m_p.IsChecked == true)
                type = "m_m_p";
            if (m_m_s.IsChecked == true)
                type = "m_m_s";

            // Lookup by level and type, where only the exact text "LC1", "LC2" or "LC3" matches.
            // For each type the LC2 and LC3 rows hold the same values and only LC1 differs, while
            // E and w depend on the type alone. Example: LC2 with m_c_s gives fm 2.5, t 0.043, E
            // 1230, w 20.
            if (LC_l == "LC1" && type == "m_p_d")
            {
                tab_value.fm = 1; tab_value.t = 0.018; tab_value.E = 870; tab_value.w = 19;
            }
            if (LC_l == "LC2" && type == "m_p_d")
            {
                tab_value.fm = 1.5; tab_value.t = 0.025; tab_value.E = 870; tab_value.w = 19;
            }
            if (LC_l == "LC3" && type == "m_p_d")
            {
                tab_value.fm = 1.5; tab_value.t = 0.025; tab_value.E = 870; tab_value.w = 19;
            }

            if (LC_l == "LC1" && type == "m_c_s")
            {
                tab_value.fm = 2; tab_value.t = 0.035; tab_value.E = 1230; tab_value.w = 20;
            }
            if (LC_l == "LC2" && type == "m_c_s")
            {
                tab_value.fm = 2.5; tab_value.t = 0.043; tab_value.E = 1230; tab_value.w = 20;
            }
            if (LC_l == "LC3" && type == "m_c_s")
            {
                tab_value.fm = 2.5; tab_value.t = 0.043; tab_value.E = 1230; tab_value.w = 20;
            }

            if (LC_l == "LC1" && type == "m_p_s")
            {
                tab_value.fm = 2.6; tab_value.t = 0.056; tab_value.E = 1740; tab_value.w = 21;
            }
            if (LC_l == "LC2" && type == "m_p_s")
            {
                tab_value.fm = 3.2; tab_value.t = 0.065; tab_value.E = 1740; tab_value.w = 21;
            }
            if (LC_l == "LC3" && type == "m_p_s")
            {
                tab_value.fm = 3.2; tab_value.t = 0.065; tab_value.E = 1740; tab_value.w = 21;
            }

            if (LC_l == "LC1" && type == "m_i_p")
            {
                tab_value.fm = 1.4; tab_value.t = 0.028; tab_value.E = 1080; tab_value.w = 16;
            }
            if (LC_l == "LC2" && type == "m_i_p")
            {
                tab_value.fm = 1.8; tab_value.t = 0.035; tab_value.E = 1080; tab_value.w = 16;
            }
            if (LC_l == "LC3" && type == "m_i_p")
            {
                tab_value.fm = 1.8; tab_value.t = 0.035; tab_value.E = 1080; tab_value.w = 16;
            }

            if (LC_l == "LC1" && type == "m_c_r")
            {
                tab_value.fm = 2; tab_value.t = 0.04; tab_value.E = 1410; tab_value.w = 16;
            }
            if (LC_l == "LC2" && type == "m_c_r")
            {
                tab_value.fm = 2.6; tab_value.t = 0.06; tab_value.E = 1410; tab_value.w = 16;
            }
            if (LC_l == "LC3" && type == "m_c_r")
            {
                tab_value.fm = 2.6; tab_value.t = 0.06; tab_value.E = 1410; tab_value.w = 16;
            }

            if (LC_l == "LC1" && type == "m_b_l")
            {
                tab_value.fm = 5.8; tab_value.t = 0.09; tab_value.E = 2850; tab_value.w = 22;
            }
            if (LC_l == "LC2" && type == "m_b_l")
            {
                tab_value.fm = 7; tab_value.t = 0.105; tab_value.E = 2850; tab_value.w = 22;
            }
            if (LC_l == "LC3" && type == "m_b_l")
            {
                tab_value.fm = 7; tab_value.t = 0.105; tab_value.E = 2850; tab_value.w = 22;
            }

            if (LC_l == "LC1" && type == "m_m_p")
            {
                tab_value.fm = 2.6; tab_value.t = 0.05; tab_value.E = 1500; tab_value.w = 18;
            }
            if (LC_l == "LC2" && type == "m_m_p")
            {
                tab_value.fm = 3.45; tab_value.t = 0.09; tab_value.E = 1500; tab_value.w = 18;
            }
            if (LC_l == "LC3" && type == "m_m_p")
            {
                tab_value.fm = 3.45; tab_value.t = 0.09; tab_value.E = 1500; tab_value.w = 18;
            }

            if (LC_l == "LC1" && type == "m_m_s")
            {
                tab_value.fm = 5; tab_value.t = 0.08; tab_value.E = 4550; tab_value.w = 15;
            }
            if (LC_l == "LC2" && type == "m_m_s")
            {
                tab_value.fm = 6.5; tab_value.t = 0.125; tab_value.E = 4550; tab_value.w = 15;
            }
            if (LC_l == "LC3" && type == "m_m_s")
            {
                tab_value.fm = 6.5; tab_value.t = 0.125; tab_value.E = 4550; tab_value.w = 15;
            }
            // Any text other than LC1 or LC2, including LC3, an empty box or a typo, falls to
            // 1.00. With the example above, FC becomes 1.20.
            if (LC_l == "LC1")
            {
                tab_value.FC = 1.35;
            }
            else if (LC_l == "LC2")
            {
                tab_value.FC = 1.20;
            }
            else
            {
                tab_value.FC = 1.00;
            }
            // The owner is cast to Definizione_Parametri, so this window must be opened with such
            // an Owner set, and a null or other Owner makes the call throw. Agg_ntc runs after
            // Close, once tab_value holds the new values.
            this.Close();

            ((Definizione_Parametri)this.Owner).Agg_ntc();
        }
        /// <summary>
        /// Closes without touching tab_value, so the previous values stay.
        /// </summary>
        private void Cancella_click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
