/// <summary>
/// Calls a list factory with the shared filter text and passes the result to a control's thread
/// through Control.Invoke. RefreshList matches the WaitCallback signature, so it can be queued on
/// the thread pool.
/// </summary>
internal sealed class FilteredListInvoker {
    private object state;
    private FilteredListCallback callback;
    private EvreRex.RoundComboBox.FilteredListFactory factory;
    private System.Windows.Forms.Control control;
    /// <summary>
    /// currentFilter and activeCount are static, so all instances share them. The factory receives
    /// the filter both by value and by ref, and may replace it.
    /// </summary>
    public static string currentFilter = string.Empty;
    public static int activeCount = 0;
    public FilteredListInvoker(object state, FilteredListCallback callback, EvreRex.RoundComboBox.FilteredListFactory factory, System.Windows.Forms.Control control) {
        this.state = state;
        this.callback = callback;
        this.factory = factory;
        this.control = control;
    }
    public void RefreshList(object threadState) {
        // activeCount counts refreshes in progress. Interlocked keeps it exact across threads, and
        // the finally block decrements it even if the factory throws.
        System.Threading.Interlocked.Increment(ref activeCount);
        try {
            System.Collections.IList list = factory.Invoke(state, currentFilter, ref currentFilter);
            if (callback != null && control != null) {
                // Control.Invoke blocks until the callback has run on the control's UI thread.
                control.Invoke(callback, new object[] { list });
            }
        } finally {
            System.Threading.Interlocked.Decrement(ref activeCount);
        }
    }
}
internal delegate void FilteredListCallback(System.Collections.IList list);
