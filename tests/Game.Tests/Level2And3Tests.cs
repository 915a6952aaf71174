using System;
using System.IO;
using Com;
using Com.Game.Serialization;
using Xunit;

namespace Game.Tests
{
    public class Level2And3Tests : World
    {
        [Fact]
        public void Scratch()
        {
            var output = new StringWriter();
            var old = Console.Out;
            Console.SetOut(output);
            try
            {
                var lines = File.ReadAllLines("/tmp/l23/cmds.txt");
                GameLevelsSavesConfig.SetLevelDifficulty((GameLevelId)Enum.Parse(typeof(GameLevelId), lines[0]), GameLevelsDifficulty.normal);
                Load(lines[0]);
                for (int i = 1; i < lines.Length; i++)
                {
                    Console.WriteLine("> " + lines[i]);
                    Run(lines[i]);
                }
            }
            finally
            {
                Console.SetOut(old);
                File.WriteAllText("/tmp/l23/out.txt", output.ToString());
            }
        }
    }
}
