/*
 * Holds shared game data in one instance that is created eagerly. On construction it seeds a
 * random generator with a value kept across launches and fills in a default user profile. It also
 * parses the card, daily-fortune and week-word text resources into lists. Callers set
 * ARCurrentDate and ARHasDate before they ask for a fortune or a week word, and both lookups
 * return null until ARHasDate is true. GenerateSectedCards picks three shuffled card sprites and
 * links each one to its parsed Card by name.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace CalteZa
{
    //数据中心 单例
    public class GameCore
    {
        public DateTime ARCurrentDate;
        public bool ARHasDate;
        public CommuncationModel userinfo;

        private List<Card> cards = new List<Card>();
        private List<Astro> astro = new List<Astro>();
        private List<string> weekWords = new List<string>();

        /// <summary>
        /// Name of the Vuforia dataset that LoadDataBaseScript loads; the value "birthday" also
        /// makes it attach birthday AR content.
        /// </summary>
        public String currentARProduct = "wlzs";

        public List<CardStatus> SelectedCards;
		public int SelectedCardIndex;
        public System.Random random;

        //Instance of singleton
        private GameCore()
        {
            // PlayerPrefs returns 0 for a missing key, so 0 means no seed yet; Next() + 1 lies in
            // 1..int.MaxValue, so a stored seed is never 0 and is reused on every later launch.
            int seed = PlayerPrefs.GetInt("SEED");
            if (seed == 0)
            {
                System.Random rr = new System.Random();
                seed = rr.Next() + 1;
                PlayerPrefs.SetInt("SEED", seed);
                PlayerPrefs.Save();
            }
            // Seeded from the stored value, so this generator yields the same sequence on every
            // launch; setupWeekWords shuffles with it during construction.
            this.random = new System.Random(seed);

            this.userinfo = new CommuncationModel();
            this.userinfo.key_birthday = "2016-07-19";
            this.userinfo.key_gender = 1;
            this.userinfo.key_nickname = "user";
            this.userinfo.key_type = 0;
            this.userinfo.key_xingzuo_index = 0;

            setupCards();
            setupDailyFortune();
            setupWeekWords();
        }

        private static readonly GameCore instance = new GameCore();


        public void GenerateSectedCards()
        {
			// Needs at least three sprites under Resources/cards; a fresh unseeded Random shuffles
			// them, so draws differ between calls, unlike the week words.
			Sprite[] sp = Resources.LoadAll<Sprite>("cards");
	 		System.Random rnd = new System.Random ();
			rnd.Shuffle<Sprite> (sp);
            this.SelectedCards = new List<CardStatus> ();
			for (int i = 0; i < 3; i++) {
				// Next(4) gives 0 to 3, so about one card in four is marked flipped.
				int a = rnd.Next (4);
                CardStatus c = new CardStatus();
                c.isFlip = a == 1;
                c.cardSprite = sp[i];
                this.SelectedCards.Add(c);

                foreach (Card card in cards)
                {
                    // Every "Card" in the sprite name is removed before matching, e.g. "Card12"
                    // matches a Card named "12"; with no match cardModel stays null.
                    if (card.name == sp[i].name.Replace("Card", string.Empty))
                    {
                        c.cardModel = card;
                        break;
                    }
                }
			}
        }

        private void setupCards()
        {
            string str = Resources.Load<TextAsset>("Texts/card").text;
            // Lines come in pairs: line i holds the name and the upDetail text, line i + 1 the
            // downDetail text, each text in the third comma field; an odd line count makes datas[i
            // + 1] go out of range.
            string[] datas = str.Split('\n');
            for (int i = 0; i < datas.Length; i = i + 2)
            {
                Card c = new Card();
                string[] d1 = datas[i].Split(',');
                c.name = d1[0];
                c.upDetail = d1[2];
                string[] d2 = datas[i + 1].Split(',');
                c.downDetail = d2[2];
                this.cards.Add(c);
            }
        }

        private void setupDailyFortune()
        {
            string str = Resources.Load<TextAsset>("Texts/astro_desc").text;
            string str2 = Resources.Load<TextAsset>("Texts/astro_score").text;
            string[] datas = str.Split('\n');
            string[] datas2 = str2.Split('\n');
            // Rows of the two files pair up by index; blank description lines are skipped, so
            // astro indices count only non-empty lines, and blank score fields become 0.
            for (int i = 0; i < datas.Length; i++)
            {
                if (datas[i].Length > 0)
                {
                    string[] d1 = datas[i].Split(',');
                    string[] d2 = datas2[i].Split(',');

                    Astro a = new Astro();

                    a.astorName = d1[0];
                    a.description = d1[2];
                    a.summary = d2[0].Trim().Length > 0 ? int.Parse(d2[0]) : 0;
                    a.money = d2[1].Trim().Length > 0 ? int.Parse(d2[1]) : 0;
                    a.career = d2[2].Trim().Length > 0 ? int.Parse(d2[2]) : 0;
                    a.love = d2[3].Trim().Length > 0 ? int.Parse(d2[3]) : 0;
                    a.health = d2[4].Trim().Length > 0 ? int.Parse(d2[4]) : 0;
                    this.astro.Add(a);
                }
            }
        }

        public Astro GetDailyFortune()
        {
            if (userinfo != null && this.ARHasDate)
            {
                // Each sign has 365 rows. For example, sign 2 on February 1 gives 31 + 2 * 365 =
                // 761. December 31 of a leap year reads the 365th row.
                return this.astro[Math.Min(this.ARCurrentDate.DayOfYear, 365) - 1 + userinfo.key_xingzuo_index * 365];
            }
            else
            {
                return null;
            }
        }

        private void setupWeekWords()
        {
            string str = Resources.Load<TextAsset>("Texts/week_words").text;
            string[] datas = str.Split('\n');
            this.random.Shuffle<string>(datas);

            for (int i = 0; i < datas.Length; i++)
            {
                this.weekWords.Add(datas[i]);
            }
        }


        /// <summary>
        /// Monday to Wednesday move three days forward into the Thursday to Saturday of the same
        /// week, and the Thursday decides the ISO year, so GetWeekOfYear then gives ISO numbers; a
        /// Monday on December 31 becomes January 3, week 1, where the calendar alone reports the
        /// last week of the old year.
        /// </summary>
        public static int GetIso8601WeekOfYear(DateTime time)
        {
            DayOfWeek day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(time);
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        public string GetWeekWord()
        {
            if (this.ARHasDate)
            {
                int indx = GameCore.GetIso8601WeekOfYear(this.ARCurrentDate);

                // ISO weeks run 1 to 53 and index the list directly, so entry 0 is never read and
                // week 53 needs at least 54 lines.
                return this.weekWords[indx];
            }
            else
            {
                return null;
            }
        }

        //Instance retrieval option 1
        public static GameCore Instance
        {
            get
            {
                return instance;
            }
        }

    }


    public class Card
    {
        public string name;
        public string upDetail;
        public string downDetail;
    }

    public class CardStatus
    {
        public Sprite cardSprite;
        public Boolean isFlip;
        public Card cardModel;
    }

    public class Astro
    {
        public string astorName;
        public string description;
        public int summary;
        public int money;
        public int career;
        public int love;
        public int health;
    }
}
