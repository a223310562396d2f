/*
 * Returns a derived Serilog logger whose events carry WithoutSentry set to true.
 */
namespace Plugin.Sdk.Extensions
{
    public static class LoggerExtensions
    {
        public static Serilog.ILogger WithoutSentry(this Serilog.ILogger logger)
        {
            return logger.ForContext("WithoutSentry", true);
        }
    }
}
