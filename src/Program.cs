namespace CowCatch
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Disposing the game when Run returns releases the graphics device and its content.
            using (CowCatchGame game = new CowCatchGame())
            {
                game.Run();
            }
        }
    }
}
