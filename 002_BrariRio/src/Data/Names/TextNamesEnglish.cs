/// <summary>
/// Gives the English wording for the TextNames fields that the constructor sets: single strings
/// plus arrays indexed by position. The lists that go together share a length, for example eleven
/// achievement names and eleven descriptions.
/// </summary>
public class TextNamesEnglish : TextNames{
public TextNamesEnglish(){
ACCEPT_BUTTON = "Accept";
// Eleven entries, in the same order as ACHEIVEMENT_NAME_ARRAY; an entry at a given index belongs
// with the name at that index.
ACHEIVEMENT_DESCRIPTION_ARRAY = new string[]{"Kill zombies.",
"Kill zombies with fire.",
"Kill flying zombies.",
"Kill zombies with lasers.",
"Upgrade your weapons.",
"Use your ultimate skill.",
"Place devices in battle.",
"Kill zombie dogs.",
"Kill cowboy zombies.",
"Kill pirate zombies.",
"Complete combo missions."};
ACHEIVEMENT_NAME_ARRAY = new string[]{"Zombie Hunter",
"Pyromaniac",
"Sky Watcher",
"Laser Surgeon",
"Gunsmith",
"Unleashed",
"Engineer",
"Dog Catcher",
"Sheriff",
"Sea Wolf",
"Combo Master"};
ADD_BY_VIDEO = "Watch a video";
ADD_WARPOINT_TEXT = "Refill your war points to keep fighting!";
ALLFILL_BUTTON = "Fill all";
// The & is part of the text as written, between the two clauses.
BIND_TIPS = "Bind your account to keep your progress safe&and get a gem reward!";
BUTTON_BUY = "Buy";
BUTTON_CANCEL = "Cancel";
BUTTON_GO = "Go";
BUTTON_MORE_GAMES = "More games";
BUTTON_OK = "OK";
BUY_BUTTON = "Buy";
CHANGE_TEXT = "Change";
// Four verbs, held in array order.
CHECK_TYPE_ARRAY = new string[]{"Start",
"Buy",
"Upgrade",
"Equip"};
CHOOSE_METHOD = "Choose your hero";
CLOSE_TEXT = "Close";
// Six names, the same count as GEMS_ITEM_NAMES_ARRAY.
COINS_ITEM_NAMES_ARRAY = new string[]{"Pile of Coins",
"Bag of Coins",
"Sack of Coins",
"Chest of Coins",
"Crate of Coins",
"Vault of Coins"};
COINS_LACK_TITLE = "Not enough coins";
COMBO_REWARD = "Combo reward";
// Nine entries, each with a {0} slot; the sentence only reads right once a number takes that slot.
DAILYTASK_DES_ARRAY = new string[]{"Kill {0} zombies.",
"Spend {0} war points.",
"Place {0} devices in battle.",
"Win {0} missions.",
"Complete {0} offers.",
"Watch {0} videos.",
"Kill {0} zombies with fire.",
"Kill {0} zombies with explosives.",
"Kill {0} zombies with lasers."};
// Five names, fewer than the nine descriptions above; each array is read by its own index.
DAILYTASK_NAME_ARRAY = new string[]{"Hunt",
"Supply",
"Campaign",
"Offer",
"Video"};
// {0} is the slot for the day number.
DAY_TEXT = "Day {0}";
DEFAULT_NAME = "Commander";
DEVICES_DESCRIPTION_ARRAY = new string[]{"A strong wall that holds zombies back.",
"A cannon that shells zombies from afar.",
"A tower that burns everything close by.",
"A trap that stings the zombies that step on it.",
"A trap that stops zombies in their tracks."};
DEVICES_PROPERTY_DES_ARRAY = new string[]{"How much damage the device can take.",
"Damage dealt by each attack.",
"Attacks per second.",
"Strength of its special effect.",
"How many can be stored."};
DEVICE_FULL_LEVEL = "Max level";
DEVICE_IN_MADE = "The device is being produced.";
DEVICE_MADE_TIPS = "Another device is being produced.";
DOWNLOADING_TEXT = "Downloading";
// XXX stays in the text as written.
DOWNLOAD_DES = "New missions are ready: XXX MB to download.";
DOWNLOAD_TEXT = "Download";
// Ends in a space so that a value placed after it does not run into the colon.
DOWNLOAD_TIPS = "Download the new content now? Size: ";
DRAG_TIPS = "Drag to aim";
EQUIPPED_TAG = "Equipped";
EQUIP_BUTTON = "Equip";
EQUIP_WEAPON_TEXT = "Equipped weapons";
EXIT = "Exit";
FREE_COINS = "Free coins";
FREE_GEMS = "Free gems";
GAME_HEALTH = "Health";
GAME_HEALTH_CONTENT = "Playing too long is bad for your health. Take a break now and then.";
GAME_INFO = "Game info";
GAME_INFO_CONTENT = "Defend the base against the zombie hordes. Upgrade your weapons and build devices to survive.";
GEMS = "Gems";
GEMS_ITEM_NAMES_ARRAY = new string[]{"Handful of Gems",
"Pouch of Gems",
"Bag of Gems",
"Box of Gems",
"Chest of Gems",
"Vault of Gems"};
GEMS_LACK_TITLE = "Not enough gems";
GET_BIND_GEMS = "Account bound! Gems added.";
GIFT_FAILED = "This gift code is not valid.";
GIFT_GET = "Gift received!";
GOT_BUTTON = "Claimed";
GUEST_BUTTON = "Play as guest";
// All four are in lower case, unlike most other texts.
GUN_CAREGORY_ARRAY = new string[]{"machine gun",
"flamethrower",
"launcher",
"laser gun"};
GUN_PRO_ARRAY = new string[]{"Damage",
"Fire rate",
"Reload",
"Clip size",
"Range"};
HAVE_DATA_TIPS = "This account already has saved data. Load it?";
HIT_RATE = "Hit rate";
HOME_BUTTON = "Home";
INPUT_NAME_TIPS = "Enter your name";
LABORATORY = "Laboratory";
LATER = "Later";
LEVEL = "Level";
LIKE_BUTTON = "Like";
LIKE_TIPS = "Like us to get the latest news!";
LOGIN_BIND_TEXT = "Sign in to keep your progress on every device.";
LOGON_TIPS_1 = "Log in every day for a reward.";
LOGON_TIPS_2 = "Rewards grow each day you come back.";
MAIN_TEXT = "Main";
// Twenty places, while each of the regions 2 to 7 has five.
MAP_REGION_1_ARRAY = new string[]{"Harbor",
"Dockyard",
"Old Town",
"Main Street",
"City Hall",
"Park",
"Stadium",
"Subway",
"Bridge",
"Mall",
"Hospital",
"School",
"Factory",
"Rail Yard",
"Airfield",
"Army Post",
"Tower",
"Highway",
"Gas Station",
"Heliport"};
MAP_REGION_2_ARRAY = new string[]{"Fishing Town",
"Temple",
"Market",
"Castle",
"Port"};
MAP_REGION_3_ARRAY = new string[]{"Frozen Lake",
"Steppe",
"Mine",
"Kremlin",
"Station"};
MAP_REGION_4_ARRAY = new string[]{"Oasis",
"Dunes",
"Bazaar",
"Oil Field",
"Palace"};
MAP_REGION_5_ARRAY = new string[]{"Jungle",
"Ruins",
"River",
"Village",
"Volcano"};
MAP_REGION_6_ARRAY = new string[]{"Canyon",
"Ranch",
"Saloon",
"Gold Mine",
"Fort"};
MAP_REGION_7_ARRAY = new string[]{"Lab",
"Bunker",
"Reactor",
"Silo",
"Core"};
// Five region names.
MAP_REGION_ARRAY = new string[]{"America",
"Japan",
"Russia",
"Middle East",
"Lost Lab"};
MISSION = "Mission";
MISSION_DESCRIPTION_ARRAY = new string[]{"Clear the area of zombies.",
"Destroy the zombie titan.",
"Reach the combo target.",
"Collect supplies from the zombies.",
"Hold out as long as you can.",
"Take part in the event."};
MUSIC = "Music";
NETWORK_ERROR = "Network error. Please try again.";
// The three NEW_ASSETS pieces keep their spaces at the ends, so values placed between them stay
// spaced.
NEW_ASSETS_LEFT_TIPS = "Download ";
NEW_ASSETS_MIDDLE_TIPS = " now? Size: ";
NEW_ASSETS_RIGHT_TIPS = " MB";
NEW_VERSION_TEXT = "A new version is available. Update now?";
NEXT_BUTTON = "Next";
NOTIFICATION_BUTTON = "Notifications";
ORDNANCE = "Ordnance";
// Nine pack names, in array order.
PACKAGE_ITEM_NAMES_ARRAY = new string[]{"Starter Pack",
"Soldier Pack",
"Sergeant Pack",
"Weapon Pack",
"Device Pack",
"Elite Pack",
"Captain Pack",
"Major Pack",
"General Pack"};
// Five roles; the first has the same text as DEFAULT_NAME.
PERSON_TYPE_ARRAY = new string[]{"Commander",
"Scientist",
"Shop Girl",
"Sergeant",
"Casino Girl"};
PUT_DEVICE_FORBIDDEN = "A device cannot be placed here.";
RAID_MISSION_TIPS = "No raids left today. Come back tomorrow!";
RATE_BUTTON = "Rate";
RATE_NOW = "Rate now";
RATE_NOW_TITLE = "Enjoying the game?";
RATE_WINDOW_TEXT = "If you like the game, please take a moment to rate it. Thanks for your support!";
REFILL = "Refill";
REFRESH_TIME = "Next point in";
REFUEL_LACK = "No devices left.";
REGION = "Region";
REGIST_TIPS = "Sign in to play with friends.";
// The text is "No, thanks", not a reminder.
REMIND_ME = "No, thanks";
REVIVE_OK_TEXT = "Revived!";
REVIVE_TEXT = "Revive and keep fighting?";
REWARD_TEXT = "Reward";
SERVICE_TEXT = "Questions or problems? Write to us and we will help.";
SHOP = "Shop";
SPEED_BUTTON = "Speed up";
START_TEXT = "Start";
SUB_TEXT = "Secondary";
TARGET_TEXT = "Target";
// Six mission kinds, matching the six MISSION_DESCRIPTION_ARRAY entries by position.
TASK_NAME_ARRAY = new string[]{"Key Mission",
"Boss Mission",
"Combo Mission",
"Raid Mission",
"Survival",
"Event"};
TASK_REWARD = "Mission reward";
TEXT_CLAIM = "Claim";
TEXT_CLAIMALL = "Claim all";
TEXT_EMAILS = "Mail";
TEXT_NONE = "None";
TEXT_OFF = "Off";
TEXT_ON = "On";
TIPS_ENERGY = "Not enough war points.";
TIPS_TITLE = "Tips";
TIPS_WP_FULL = "Your war points are already full.";
TITLE_ACHIEVEMENT = "Achievements";
TITLE_ADD_WP = "War points";
// Four descriptions, the same count as TITLE_NAME_ARRAY.
TITLE_DES_ARRAY = new string[]{"Fast and tough, born to lead.",
"Sharp eyes and a steady hand.",
"Strong arms, heavy weapons.",
"Quick thinking and clever tricks."};
TITLE_GIFT = "Gift code";
TITLE_HELP = "Help";
TITLE_LOGIN_BONUS = "Login bonus";
TITLE_LOGON = "Sign in";
TITLE_NAME_ARRAY = new string[]{"Captain",
"Sniper",
"Gunner",
"Tactician"};
TITLE_NOTICE = "Notices";
TITLE_REWARD_GOT = "You got";
TITLE_SERVICE = "Support";
TITLE_TASK = "Daily tasks";
// Ends in a colon and a space, so a value can follow it directly.
TODAY = "Today: ";
UNLOCK_BOSS_TEXT = "Clear the key missions to face the boss.";
// Five lines, one for each of the five DEVICES_DESCRIPTION_ARRAY entries, in the same order.
UNLOCK_DEVICE_ARRAY = new string[]{"Unlocks at mission 1",
"Unlocks at mission 3",
"Unlocks at mission 6",
"Unlocks at mission 10",
"Unlocks at mission 15"};
UNLOCK_REGION_TEXT = "Defeat the boss of the previous region to unlock.";
// This only describes the name rule to the player.
UPDATE_NAME_LIMITS = "Names use up to 20 English letters, digits, spaces, dots and apostrophes.";
UPDATE_NAME_TIPS = "Please enter a name.";
VERSION_CHECK_FAILED = "Version check failed. Try again?";
VIDEO_TIPS = "No video available right now.";
WARNING = "Warning";

  }
}
