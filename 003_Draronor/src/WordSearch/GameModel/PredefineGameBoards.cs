/*
 * Three preset boards stored as paired text: a word string split on '-' and a coordinate string
 * split on ';', both handed to Board on a first game run. WORDS and COORDINATES pair the strings
 * by index, so GameModel picks one index and uses it in both lists. FIRST and SECOND hold the same
 * text, so two of the three indexes load the same board.
 */
using System;
using System.Collections.Generic;

namespace WordSearch.GameModel
{
    /// <summary>
    /// Only static data; GameModel reads just the two lists.
    /// </summary>
    public class PredefineGameBoards
    {
        /// <summary>
        /// Each '-' entry holds two row_col pairs, a number, a boolean and the word. The pairs mark
        /// the first and last cells: "4_3;4_5;3;False;how" spans 4_3, 4_4 and 4_5, which read h, o,
        /// w in the coordinate string. Every entry ends in False. The trailing '-' makes Split
        /// yield a final empty entry, which Board.LoadWords receives.
        /// </summary>
        public static String FIRST_BOARD_WORDS = "14_4;3_4;1;False;interruption-13_2;13_4;3;False;gen-4_3;4_5;3;False;how-6_7;3_4;6;False;lawn-10_4;13_7;5;False;rain-9_3;13_3;0;False;angle-7_5;11_5;0;False;biota-5_8;5_3;2;False;static-10_6;5_6;1;False;cupola-8_7;14_7;0;False;payment-3_10;3_4;2;False;blacken-6_9;13_9;0;False;departed-5_8;12_8;0;False;stroller-2_10;2_2;2;False;cooperate-5_0;13_0;0;False;shrubbery-0_2;0_11;3;False;nihilistic-11_1;2_1;1;False;windowless-2_11;12_11;0;False;masculinity-1_1;1_11;3;False;indifferent-10_10;8_10;1;False;wan-12_6;14_6;0;False;ink-7_2;4_2;1;False;doff-0_0;3_0;0;False;seer-10_2;14_2;0;False;tough-4_7;4_11;3;False;alias-14_9;14_11;3;False;pew-12_10;14_10;0;False;gee-";
        /// <summary>
        /// One "x_y_letter" entry per cell, 15×12 = 180 in all, with x from 0 to 14 and y from 0 to
        /// 11. A word entry's cells must hold its letters in order. The trailing ';' gives Split a
        /// final empty entry.
        /// </summary>
        public static String FIRST_BOARD_COORDINATES = "0_0_s;0_1_l;0_2_n;0_3_i;0_4_h;0_5_i;0_6_l;0_7_i;0_8_s;0_9_t;0_10_i;0_11_c;1_0_e;1_1_i;1_2_n;1_3_d;1_4_i;1_5_f;1_6_f;1_7_e;1_8_r;1_9_e;1_10_n;1_11_t;2_0_e;2_1_s;2_2_e;2_3_t;2_4_a;2_5_r;2_6_e;2_7_p;2_8_o;2_9_o;2_10_c;2_11_m;3_0_r;3_1_s;3_2_e;3_3_t;3_4_n;3_5_e;3_6_k;3_7_c;3_8_a;3_9_l;3_10_b;3_11_a;4_0_r;4_1_e;4_2_f;4_3_h;4_4_o;4_5_w;4_6_k;4_7_a;4_8_l;4_9_i;4_10_a;4_11_s;5_0_s;5_1_l;5_2_f;5_3_c;5_4_i;5_5_t;5_6_a;5_7_t;5_8_s;5_9_l;5_10_n;5_11_c;6_0_h;6_1_w;6_2_o;6_3_i;6_4_t;6_5_a;6_6_l;6_7_l;6_8_t;6_9_d;6_10_o;6_11_u;7_0_r;7_1_o;7_2_d;7_3_i;7_4_p;7_5_b;7_6_o;7_7_i;7_8_r;7_9_e;7_10_i;7_11_l;8_0_u;8_1_d;8_2_r;8_3_o;8_4_u;8_5_i;8_6_p;8_7_p;8_8_o;8_9_p;8_10_n;8_11_i;9_0_b;9_1_n;9_2_i;9_3_a;9_4_r;9_5_o;9_6_u;9_7_a;9_8_l;9_9_a;9_10_a;9_11_n;10_0_b;10_1_i;10_2_t;10_3_n;10_4_r;10_5_t;10_6_c;10_7_y;10_8_l;10_9_r;10_10_w;10_11_i;11_0_e;11_1_w;11_2_o;11_3_g;11_4_e;11_5_a;11_6_a;11_7_m;11_8_e;11_9_t;11_10_a;11_11_t;12_0_r;12_1_e;12_2_u;12_3_l;12_4_t;12_5_l;12_6_i;12_7_e;12_8_r;12_9_e;12_10_g;12_11_y;13_0_y;13_1_d;13_2_g;13_3_e;13_4_n;13_5_a;13_6_n;13_7_n;13_8_u;13_9_d;13_10_e;13_11_t;14_0_l;14_1_l;14_2_h;14_3_s;14_4_i;14_5_o;14_6_k;14_7_t;14_8_t;14_9_p;14_10_e;14_11_w;";

        /// <summary>
        /// Identical to the first pair, character for character.
        /// </summary>
        public static String SECOND_BOARD_WORDS = "14_4;3_4;1;False;interruption-13_2;13_4;3;False;gen-4_3;4_5;3;False;how-6_7;3_4;6;False;lawn-10_4;13_7;5;False;rain-9_3;13_3;0;False;angle-7_5;11_5;0;False;biota-5_8;5_3;2;False;static-10_6;5_6;1;False;cupola-8_7;14_7;0;False;payment-3_10;3_4;2;False;blacken-6_9;13_9;0;False;departed-5_8;12_8;0;False;stroller-2_10;2_2;2;False;cooperate-5_0;13_0;0;False;shrubbery-0_2;0_11;3;False;nihilistic-11_1;2_1;1;False;windowless-2_11;12_11;0;False;masculinity-1_1;1_11;3;False;indifferent-10_10;8_10;1;False;wan-12_6;14_6;0;False;ink-7_2;4_2;1;False;doff-0_0;3_0;0;False;seer-10_2;14_2;0;False;tough-4_7;4_11;3;False;alias-14_9;14_11;3;False;pew-12_10;14_10;0;False;gee-";
        public static String SECOND_BOARD_COORDINATES = "0_0_s;0_1_l;0_2_n;0_3_i;0_4_h;0_5_i;0_6_l;0_7_i;0_8_s;0_9_t;0_10_i;0_11_c;1_0_e;1_1_i;1_2_n;1_3_d;1_4_i;1_5_f;1_6_f;1_7_e;1_8_r;1_9_e;1_10_n;1_11_t;2_0_e;2_1_s;2_2_e;2_3_t;2_4_a;2_5_r;2_6_e;2_7_p;2_8_o;2_9_o;2_10_c;2_11_m;3_0_r;3_1_s;3_2_e;3_3_t;3_4_n;3_5_e;3_6_k;3_7_c;3_8_a;3_9_l;3_10_b;3_11_a;4_0_r;4_1_e;4_2_f;4_3_h;4_4_o;4_5_w;4_6_k;4_7_a;4_8_l;4_9_i;4_10_a;4_11_s;5_0_s;5_1_l;5_2_f;5_3_c;5_4_i;5_5_t;5_6_a;5_7_t;5_8_s;5_9_l;5_10_n;5_11_c;6_0_h;6_1_w;6_2_o;6_3_i;6_4_t;6_5_a;6_6_l;6_7_l;6_8_t;6_9_d;6_10_o;6_11_u;7_0_r;7_1_o;7_2_d;7_3_i;7_4_p;7_5_b;7_6_o;7_7_i;7_8_r;7_9_e;7_10_i;7_11_l;8_0_u;8_1_d;8_2_r;8_3_o;8_4_u;8_5_i;8_6_p;8_7_p;8_8_o;8_9_p;8_10_n;8_11_i;9_0_b;9_1_n;9_2_i;9_3_a;9_4_r;9_5_o;9_6_u;9_7_a;9_8_l;9_9_a;9_10_a;9_11_n;10_0_b;10_1_i;10_2_t;10_3_n;10_4_r;10_5_t;10_6_c;10_7_y;10_8_l;10_9_r;10_10_w;10_11_i;11_0_e;11_1_w;11_2_o;11_3_g;11_4_e;11_5_a;11_6_a;11_7_m;11_8_e;11_9_t;11_10_a;11_11_t;12_0_r;12_1_e;12_2_u;12_3_l;12_4_t;12_5_l;12_6_i;12_7_e;12_8_r;12_9_e;12_10_g;12_11_y;13_0_y;13_1_d;13_2_g;13_3_e;13_4_n;13_5_a;13_6_n;13_7_n;13_8_u;13_9_d;13_10_e;13_11_t;14_0_l;14_1_l;14_2_h;14_3_s;14_4_i;14_5_o;14_6_k;14_7_t;14_8_t;14_9_p;14_10_e;14_11_w;";

        /// <summary>
        /// Same entry layout as the first board, but a different set of words.
        /// </summary>
        public static String THIRD_BOARD_WORDS = "11_0;0_0;1;False;purposefully-5_10;5_8;2;False;abs-11_2;9_2;1;False;vex-3_10;6_10;0;False;loam-7_8;4_8;1;False;desk-12_0;8_4;7;False;breed-12_1;8_1;1;False;grout-5_3;10_3;0;False;butler-2_4;7_9;5;False;weaken-3_5;9_5;0;False;egotism-13_8;7_2;6;False;luckily-3_2;10_9;5;False;critical-14_9;14_2;2;False;buttered-5_11;13_11;0;False;turnabout-1_10;1_2;2;False;convinced-0_2;0_11;3;False;assistance-13_0;13_9;3;False;restlessly-12_6;12_8;3;False;guy-9_7;9_9;3;False;wax-3_6;6_9;5;False;lash-2_7;2_4;2;False;plow-2_1;6_1;0;False;ashen-12_9;8_5;6;False;abyss-13_10;8_10;1;False;tundra-14_0;9_5;7;False;seldom-5_2;7_2;0;False;ply-2_9;2_11;3;False;net-3_3;6_6;5;False;chow-3_8;3_11;3;False;idly-1_2;5_6;5;False;deign-";
        /// <summary>
        /// Cell letters for the third board; they must agree with THIRD_BOARD_WORDS, since each
        /// word's cells are read from here.
        /// </summary>
        public static String THIRD_BOARD_COORDINATES = "0_0_y;0_1_l;0_2_a;0_3_s;0_4_s;0_5_i;0_6_s;0_7_t;0_8_a;0_9_n;0_10_c;0_11_e;1_0_l;1_1_i;1_2_d;1_3_e;1_4_c;1_5_n;1_6_i;1_7_v;1_8_n;1_9_o;1_10_c;1_11_i;2_0_l;2_1_a;2_2_u;2_3_e;2_4_w;2_5_o;2_6_l;2_7_p;2_8_e;2_9_n;2_10_e;2_11_t;3_0_u;3_1_s;3_2_c;3_3_c;3_4_i;3_5_e;3_6_l;3_7_i;3_8_i;3_9_d;3_10_l;3_11_y;4_0_f;4_1_h;4_2_s;4_3_r;4_4_h;4_5_g;4_6_a;4_7_a;4_8_k;4_9_d;4_10_o;4_11_c;5_0_e;5_1_e;5_2_p;5_3_b;5_4_i;5_5_o;5_6_n;5_7_k;5_8_s;5_9_b;5_10_a;5_11_t;6_0_s;6_1_n;6_2_l;6_3_u;6_4_e;6_5_t;6_6_w;6_7_v;6_8_e;6_9_h;6_10_m;6_11_u;7_0_o;7_1_c;7_2_y;7_3_t;7_4_t;7_5_i;7_6_i;7_7_s;7_8_d;7_9_n;7_10_e;7_11_r;8_0_p;8_1_t;8_2_a;8_3_l;8_4_d;8_5_s;8_6_l;8_7_c;8_8_b;8_9_s;8_10_a;8_11_n;9_0_r;9_1_u;9_2_x;9_3_e;9_4_i;9_5_m;9_6_s;9_7_w;9_8_a;9_9_x;9_10_r;9_11_a;10_0_u;10_1_o;10_2_e;10_3_r;10_4_o;10_5_k;10_6_e;10_7_y;10_8_a;10_9_l;10_10_d;10_11_b;11_0_p;11_1_r;11_2_v;11_3_d;11_4_s;11_5_u;11_6_c;11_7_e;11_8_b;11_9_a;11_10_n;11_11_o;12_0_b;12_1_g;12_2_l;12_3_c;12_4_m;12_5_k;12_6_g;12_7_u;12_8_y;12_9_a;12_10_u;12_11_u;13_0_r;13_1_e;13_2_s;13_3_t;13_4_l;13_5_e;13_6_s;13_7_s;13_8_l;13_9_y;13_10_t;13_11_t;14_0_s;14_1_e;14_2_d;14_3_e;14_4_r;14_5_e;14_6_t;14_7_t;14_8_u;14_9_b;14_10_h;14_11_s;";

        /// <summary>
        /// Static initializers run in text order, so the strings above are set before these lists
        /// are built; declaring the lists first would fill them with nulls.
        /// </summary>
        public static List<String> WORDS = new List<String>() { FIRST_BOARD_WORDS , SECOND_BOARD_WORDS , THIRD_BOARD_WORDS };
        /// <summary>
        /// Must keep the same length and order as WORDS, because one random index is used in both
        /// lists.
        /// </summary>
        public static List<String> COORDINATES = new List<String>() { FIRST_BOARD_COORDINATES , SECOND_BOARD_COORDINATES , THIRD_BOARD_COORDINATES };
    }
}
