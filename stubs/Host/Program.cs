// Stand-in for the phone head's launcher (the activity that calls LoadApplication(new App())):
// starts the app on the text screen and reads one command a line from stdin (see Phone.cs).
using System;
using System.Text;

namespace AppAviationForm.Host
{
    static class Program
    {
        static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            using var phone = new Phone();
            Console.Write(phone.Start());
            for (string line; !phone.Quit && (line = Console.ReadLine()) != null;)
            {
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                Console.Write(phone.Run(line));
            }
        }
    }
}
