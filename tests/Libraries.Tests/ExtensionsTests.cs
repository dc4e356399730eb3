/*
 * Checks that InvokeIfRequired, called from a pool thread, runs its action on the thread that owns
 * a form. A dedicated STA thread runs the form's message loop. Its Shown handler records that
 * thread's id and then releases the waiting test.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Extensions;
using Xunit;

public class ExtensionsTests
{
    [Fact]
    public void InvokeIfRequired_runs_the_action_on_the_controls_thread()
    {
        int uiThread = 0, actionThread = 0;
        var ready = new ManualResetEventSlim();
        Form form = null;
        var ui = new Thread(() =>
        {
            form = new Form();
            form.Shown += (s, e) => { uiThread = Thread.CurrentThread.ManagedThreadId; ready.Set(); };
            Application.Run(form);
        });
        // A WinForms thread needs a single-threaded apartment, and it must be set before Start.
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Assert.True(ready.Wait(20000));

        Task.Run(() => form.InvokeIfRequired(f => actionThread = Thread.CurrentThread.ManagedThreadId)).Wait();
        form.InvokeIfRequired(f => f.Close());
        // Closing the form ends Application.Run, so the UI thread can finish and Join returns.
        ui.Join(20000);

        Assert.Equal(uiThread, actionThread);
        Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, actionThread);
    }
}
