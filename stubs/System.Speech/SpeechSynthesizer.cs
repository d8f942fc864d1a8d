// Stand-in for the framework's System.Speech speech synthesizer, written from how the core calls it.
namespace System.Speech.Synthesis
{
    /// <summary>Without a sound device, writes the text it is given to read as a line on the standard output.</summary>
    public sealed class SpeechSynthesizer
    {
        public void SpeakAsync(string textToSpeak)
        {
            Console.WriteLine("Speaking: " + textToSpeak);
        }

        public void SpeakAsyncCancelAll()
        {
        }
    }
}
