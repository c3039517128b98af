using System;
using System.Collections;
using static CatChecker.Library.StateViewer;

namespace CatChecker.Library
{
    // Delegate für asynchrone Aufrufe. Mit diesem Delegate wird das Ende der Ausführung
    // gemeldet. Die Parameter repräsentieren den Absender und den Ergebnis-Status.
    public delegate void WorkerDoneEventHandler(object obj, state result);

    /// <summary>
    /// Contract for background work; completion is reported through WorkerDone with the resulting
    /// state.
    /// </summary>
    public interface IWorker
    {
        event WorkerDoneEventHandler WorkerDone;

        // Methode, die die Arbeit verrichtet.
        void run();

        state workerState { get; }

        int workerStatePercentage { get; }

        /// <summary>
        /// Write-only: input is handed over before run is called and cannot be read back through
        /// this interface.
        /// </summary>
        Hashtable workerStartData { set; }

        Hashtable workerDoneData { get; }
    }
}
