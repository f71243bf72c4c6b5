namespace GaldeLio.Snoop.CollectorExts
{
    /// <summary>
    /// Base of the collector extensions: each one listens to every Collector from its construction on.
    /// </summary>
    public abstract class CollectorExt
    {
        protected CollectorExt()
        {
            Collectors.Collector.OnCollectorExt += CollectEvent;
        }

        protected abstract void CollectEvent(object sender, Collectors.CollectorEventArgs e);
    }
}
