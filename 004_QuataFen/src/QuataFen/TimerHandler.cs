/*
 * Delegate with the usual (source, EventArgs) event-handler signature.
 */
using System;

namespace QuataFen
{
    public delegate void TimerHandler(object source, EventArgs e);
}
