using System.Runtime.CompilerServices;

namespace Quasario.Client
{
}
