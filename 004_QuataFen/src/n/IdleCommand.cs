using System;
using System.Collections.Generic;

namespace n
{
    public partial class IdleCommand : XlpmaOU2eiRO9f4GuD.DrawAreaClipItem
    {
    }
}
