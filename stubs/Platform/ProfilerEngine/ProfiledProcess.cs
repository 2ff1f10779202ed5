// Stand-in for the profiler engine that attaches to a process: it starts the program, samples the
// CPU times of its threads from /proc while it runs (where there is a /proc), and reports them when
// the program exits.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace JetBrains.Profiler.Engine
{
  public sealed class ThreadTimes
  {
    public int Id { get; internal set; }
    public string Name { get; internal set; }
    public TimeSpan FirstSeen { get; internal set; }
    public TimeSpan LastSeen { get; internal set; }
    public TimeSpan CpuTime { get; internal set; }
  }

  public sealed class ProfilingResult
  {
    public int ProcessId { get; internal set; }
    public int ExitCode { get; internal set; }
    public DateTime StartTime { get; internal set; }
    public TimeSpan Duration { get; internal set; }
    public IReadOnlyList<ThreadTimes> Threads { get; internal set; }
  }

  public sealed class ProfiledProcess
  {
    private const double TicksPerSecond = 100;
    private readonly Process myProcess;
    private readonly TextWriter myCoreLog;
    private readonly Stopwatch myClock = Stopwatch.StartNew();
    private readonly DateTime myStartTime = DateTime.Now;

    private ProfiledProcess(Process process, TextWriter coreLog)
    {
      myProcess = process;
      myCoreLog = coreLog;
    }

    /// <summary>
    /// Starts the program; a program that cannot be started raises the runtime's exception.
    /// </summary>
    public static ProfiledProcess Start(string fileName, string arguments, string workingDirectory, TextWriter coreLog = null)
    {
      var process = Process.Start(new ProcessStartInfo(fileName, arguments ?? "")
      {
        UseShellExecute = false,
        WorkingDirectory = workingDirectory ?? Environment.CurrentDirectory
      });
      coreLog?.WriteLine($"started {fileName} {arguments} as {process.Id}");
      return new ProfiledProcess(process, coreLog);
    }

    /// <summary>
    /// Samples the threads every few milliseconds until the program exits.
    /// </summary>
    public ProfilingResult WaitForExit()
    {
      var threads = new Dictionary<int, ThreadTimes>();
      while (!myProcess.WaitForExit(5))
        Sample(threads);
      var duration = myClock.Elapsed;
      myCoreLog?.WriteLine($"exited with {myProcess.ExitCode} after {duration}");
      myCoreLog?.Flush();
      return new ProfilingResult
      {
        ProcessId = myProcess.Id,
        ExitCode = myProcess.ExitCode,
        StartTime = myStartTime,
        Duration = duration,
        Threads = threads.Values.OrderBy(t => t.FirstSeen).ThenBy(t => t.Id).ToList()
      };
    }

    private void Sample(Dictionary<int, ThreadTimes> threads)
    {
      string[] tasks;
      try
      {
        tasks = Directory.GetDirectories($"/proc/{myProcess.Id}/task");
      }
      catch (IOException)
      {
        return;
      }
      var now = myClock.Elapsed;
      foreach (var task in tasks)
      {
        string stat;
        try
        {
          stat = File.ReadAllText(Path.Combine(task, "stat"));
        }
        catch (IOException)
        {
          continue;
        }
        // "tid (name) state ..." where the name may hold spaces; utime and stime are the 14th and
        // 15th fields.
        var close = stat.LastIndexOf(')');
        var fields = stat.Substring(close + 2).Split(' ');
        var id = int.Parse(Path.GetFileName(task));
        if (!threads.TryGetValue(id, out var thread))
        {
          threads[id] = thread = new ThreadTimes {Id = id, Name = stat.Substring(stat.IndexOf('(') + 1, close - stat.IndexOf('(') - 1), FirstSeen = now};
          myCoreLog?.WriteLine($"thread {id} {thread.Name} at {now}");
        }
        thread.LastSeen = now;
        thread.CpuTime = TimeSpan.FromSeconds((long.Parse(fields[11]) + long.Parse(fields[12])) / TicksPerSecond);
      }
    }
  }
}
