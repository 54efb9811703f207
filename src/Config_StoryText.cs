/*
 * Holds the game's narrative text as static strings. There are five longer passages: an opening
 * story, an introduction to the shop, an introduction to a new kind of gnome, and one ending each
 * for winning and losing. There are also two short result headlines.
 */
using UnityEngine;

public static class Config_StoryText
{
    /// <summary>
    /// The opening passage begins with a leading space, which is part of the stored text.
    /// </summary>
    public static string intro_Text = " One day, you were sitting peacefully at home, minding your own business, when you suddenly heard voices in your yard. You opened your front door and found yourself facing dozens of garden gnomes - your own garden gnomes, all of them angry and enraged. They are kicking you out of your own house! It’s their home now, and they are in charge now. And they’re climbing the fence? They’re climbing over the fence to take over the entire city! You need to stop these damn gnomes!";
    public static string shopIntroduction_Text = "After a hard day of kicking gnomes, you decide to relax at a bar. With a mug of beer in hand, you complain to the bartender about your gnome troubles, he simply nods and pours you another round. Suddenly, a mysterious stranger sits down beside you, claiming to have overheard your complaints, and offering to help you with your troubles by providing the necessary tools.";
    public static string newGnomeIntroduction_Text = "You are destroying gnomes in large numbers, and the gnomes are not happy about this. After all, if their numbers are too small, they won’t be able to escape your yard to conquer the city, and eventually, the entire world. That is why they began experimenting and discovered a way to multiply their gnome army. They are growing their army right inside your house. Consequently, you have no choice but to destroy your own home.";
    /// <summary>
    /// Ending narration for the win result, the result that Mortar sets once the house's health
    /// reaches zero.
    /// </summary>
    public static string gameOverWin_Text = "You did it! You managed to destroy all the gnomes and their breeding grounds, now you can go back to living just like in the good old days. But remember - no more garden gnomes!";
    /// <summary>
    /// Ending narration for the losing outcome.
    /// </summary>
    public static string gameOverLose_Text = "One gnome managed to escape, he hid for several years and lived an inconspicuous life, he gradually created a new army of gnomes, and when their number was immeasurably large, they took over the world.";

    /// <summary>
    /// Short headlines that match the win and loss endings above.
    /// </summary>
    public static string resultWin_Text = "YOU WON!";
    public static string resultLose_Text = "YOU LOST!";
}
