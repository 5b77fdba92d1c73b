// Stand-in for the engine's player: builds each scene's objects, loads the first scene and runs
// frames with input read from a small script. No game logic lives here.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
