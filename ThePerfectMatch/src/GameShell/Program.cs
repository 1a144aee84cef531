/*
 * Starts the game by running a GameShell and disposing of it when Run returns.
 */
namespace GameShell
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (GameShell game = new GameShell())
            {
                game.Run();
            }
        }
    }
}
