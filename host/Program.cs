// The start: plays the engine player's part for the game's scripts in a console.
namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            GameHost.Start();
            string line;
            while ((line = System.Console.ReadLine()) != null)
            {
                if (!GameHost.Execute(line))
                {
                    break;
                }
            }
        }
    }
}
