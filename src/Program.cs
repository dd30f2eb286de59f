using Microsoft.Win32;

namespace Launcher
{
    class Program
    {
    }
}
