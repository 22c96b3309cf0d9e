/*
 * Namespaces that files import but that hold nothing the app uses.
 */
namespace Draronor.Common.Json
{
}

namespace Draronor.Localization
{
}

namespace Draronor.Payments
{
}

namespace Draronor.Tracking
{
}

namespace Draronor.Sound
{
}

namespace Draronor.ScreenParticles
{
}

namespace Draronor.IntervalTimers
{
}

namespace GameCore.Boards
{
}

namespace GameCore.Wordlist
{
}
