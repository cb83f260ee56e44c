using System.Windows;

namespace SeekV1
{
    public partial class App : Application
    {
    }
}
