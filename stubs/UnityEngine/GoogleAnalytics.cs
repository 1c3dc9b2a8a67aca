// Substituto do canal do Google Analytics por tras de AnalyticsHelper.GoogleLogEvent: imprime o
// evento como o substituto do Unity Analytics imprime os seus.
using System;

public static class GoogleAnalytics
{
    public static void LogEvent(string categoria, string acao, string label, long valor) =>
        Console.WriteLine("[Google Analytics] " + categoria + ": " + acao + ", " + label + ", " + valor);
}
