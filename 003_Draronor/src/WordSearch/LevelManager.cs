/*
 * Letter collection levels and the daily puzzle word files. Stars collected over all games unlock
 * the letters one at a time, from z down to a: the level is the number of letters unlocked, 0 to
 * 26. Level n is reached at n(n+3)/2 stars (2, 5, 9, 14, 20, ...), so each level needs one star
 * more than the one before it, and all 26 letters take 377 stars.
 */
namespace WordSearch
{
    public static class LevelManager
    {
        private const int MAX_LEVEL = 26;

        /// <summary>
        /// What GetScoreForNextLevel gives once all letters are unlocked.
        /// </summary>
        private const int NO_NEXT_LEVEL = -1;

        /// <summary>
        /// The word lists under Content/dailypuzzle/, one per daily puzzle in the order of
        /// AppSettings.DailyPuzzleIndex (AppSettings.DAILY_PUZZLE_WORDS_LIST_COUNTER of them). The
        /// name gives the puzzle's title: "hot_summer.txt" is shown as "Hot Summer".
        /// </summary>
        public static readonly string[] DAILY_PUZZLE_WORDS_FILES =
        {
            "hot_summer.txt", "winter_days.txt", "spring_garden.txt", "autumn_leaves.txt", "farm_animals.txt",
            "wild_animals.txt", "ocean_life.txt", "birds_of_the_air.txt", "insects.txt", "pet_animals.txt",
            "kitchen_tools.txt", "fresh_fruits.txt", "vegetables.txt", "breakfast_table.txt", "sweet_desserts.txt",
            "baking_day.txt", "spices_and_herbs.txt", "drinks_and_juices.txt", "stormy_weather.txt",
            "outer_space.txt", "high_mountains.txt", "rivers_and_lakes.txt", "desert_sands.txt", "rainforest.txt",
            "tropical_island.txt", "beach_day.txt", "camping_trip.txt", "hiking_trail.txt", "gone_fishing.txt",
            "sailing_away.txt", "soccer_match.txt", "basketball.txt", "baseball_game.txt", "tennis_court.txt",
            "golf_course.txt", "swimming_pool.txt", "winter_sports.txt", "olympic_games.txt", "fitness_gym.txt",
            "music_notes.txt", "musical_instruments.txt", "orchestra_night.txt", "rock_band.txt", "dance_floor.txt",
            "theater_stage.txt", "movie_night.txt", "art_studio.txt", "photography.txt", "library_books.txt",
            "writing_words.txt", "back_to_school.txt", "math_class.txt", "science_lab.txt", "human_body.txt",
            "doctor_visit.txt", "family_tree.txt", "happy_feelings.txt", "clothing.txt", "fashion_show.txt",
            "jewelry_box.txt", "rainbow_colors.txt", "shapes.txt", "counting_numbers.txt", "time_and_clock.txt",
            "winter_holidays.txt", "halloween_night.txt", "birthday_party.txt", "wedding_day.txt",
            "travel_abroad.txt", "airport_terminal.txt", "railway_journey.txt", "motor_cars.txt", "road_trip.txt",
            "city_life.txt", "architecture.txt", "around_the_house.txt", "furniture.txt", "bathroom.txt",
            "bedroom.txt", "workshop_tools.txt", "construction_site.txt", "occupations.txt", "office_work.txt",
            "computers.txt", "money_matters.txt", "shopping_mall.txt", "supermarket.txt", "restaurant.txt",
            "cooking_class.txt", "coffee_shop.txt", "tea_time.txt", "picnic_basket.txt", "flower_garden.txt",
            "forest_trees.txt", "dinosaurs.txt", "reptiles.txt", "dog_park.txt", "horse_riding.txt",
            "circus_tent.txt", "fairy_tales.txt", "pirate_ship.txt", "medieval_castle.txt", "ancient_egypt.txt",
            "wizards_and_magic.txt", "board_games.txt", "toy_box.txt", "playground.txt", "arts_and_crafts.txt",
            "sewing_box.txt", "maps_and_geography.txt", "courtroom.txt", "police_station.txt", "fire_station.txt",
            "hospital_ward.txt", "post_office.txt", "electricity.txt", "recycling_bin.txt", "volcanoes.txt",
            "rocks_and_gems.txt", "rainy_day.txt", "snow_day.txt", "night_sky.txt", "morning_routine.txt",
            "bedtime.txt", "cycling_race.txt", "flying_high.txt", "harvest_time.txt", "busy_bees.txt",
            "zoo_visit.txt", "african_safari.txt", "polar_regions.txt", "pond_life.txt", "seafood_feast.txt",
            "candy_store.txt", "backyard_barbecue.txt", "amusement_park.txt", "museum_visit.txt",
            "detective_mystery.txt", "wild_west.txt", "royal_palace.txt"
        };

        /// <summary>
        /// Number of letters unlocked with this many stars, at most 26.
        /// </summary>
        public static int GetLevelFromScore(int stars)
        {
            int level = 0;
            while (level < MAX_LEVEL && GetLevelScore(level + 1) <= stars)
            {
                level++;
            }
            return level;
        }

        /// <summary>
        /// The star total at which the current level began.
        /// </summary>
        public static int GetCurrentLevelDownScore(int stars)
        {
            return GetLevelScore(GetLevelFromScore(stars));
        }

        /// <summary>
        /// The star total at which the next letter unlocks. Once all letters are unlocked there is
        /// none, and CanUpdateLevel says so for the value given here.
        /// </summary>
        public static int GetScoreForNextLevel(int stars)
        {
            int level = GetLevelFromScore(stars);
            if (level >= MAX_LEVEL)
            {
                return NO_NEXT_LEVEL;
            }
            return GetLevelScore(level + 1);
        }

        /// <summary>
        /// Takes a value from GetScoreForNextLevel: false when no letter is left to unlock.
        /// </summary>
        public static bool CanUpdateLevel(int scoreForNextLevel)
        {
            return scoreForNextLevel != NO_NEXT_LEVEL;
        }

        private static int GetLevelScore(int level)
        {
            return level * (level + 3) / 2;
        }
    }
}
