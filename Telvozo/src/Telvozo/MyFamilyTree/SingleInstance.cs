namespace Telvozo.MyFamilyTree
{
   using System;
   using System.Threading;

   /// <summary>
   /// Provides event data for the <see cref="SingleInstance{T}.MessageReceived"/> event.
   /// </summary>
   /// <typeparam name="T">Defines the type of the object sent to the other instances by the <see cref="PipeClient{T}"/>.</typeparam>
   internal class PipeServerMessageReceivedEventArgs<T> : EventArgs
   {
      /// <summary>
      /// Creates a new <see cref="PipeServerMessageReceivedEventArgs{T}"/>.
      /// </summary>
      public PipeServerMessageReceivedEventArgs(T args)
      {
         this.Message = args;
      }
      /// <summary>
      /// Gets the message that has arrived from another instance.
      /// </summary>
      public T Message { get; private set; }
   }

   /// <summary>
   /// Handles checking and signaling other instances, as well as handling arrived signals.
   /// </summary>
   /// <typeparam name="T">Defines the type of the object that will be shared between multiple instances.</typeparam>
   internal class SingleInstance<T> : IDisposable
   {
      /// <summary>
      /// Raised when a message from another instance has arrived. The sender of the event is this <see cref="SingleInstance{T}"/> instance.
      /// </summary>
      internal event EventHandler<PipeServerMessageReceivedEventArgs<T>> MessageReceived;
      /// <summary>
      /// Identifies this instance of the application through its lifetime.
      /// </summary>
      private Mutex appMutex;
      /// <summary>
      /// Indicates whether this instance is the first one.
      /// </summary>
      private bool isFirstInstance;
      /// <summary>
      /// Handles communication between the instances.
      /// </summary>
      private PipeServer<T> server;
      /// <summary>
      /// Checks whether this instance is the first to be launched and runs accordingly.
      /// If not the first time, it signals the first that a message has arrived.
      /// </summary>
      /// <param name="identifier">Identifies the application instances with a unique string, even between different users.</param>
      /// <param name="message">The data to be sent to the first instance.</param>
      /// <returns><c>true</c> if the current instance is the first one, <c>false</c> otherwise.</returns>
      internal bool CheckSignalOthersIfAny(string identifier, T message)
      {
         // The Global\ prefix makes the name machine-wide, so instances of different users or
         // sessions share one mutex; the same name also addresses the pipe.
         var instanceMutexName = string.Format(@"Global\{0}{1}", IPCConstants.pipeUid, identifier);
         try
         {
            // The mutex is requested with initial ownership, so isFirstInstance is true only when
            // this call created it; a later launch opens the existing mutex without owning it.
            this.appMutex = new Mutex(true, instanceMutexName, out this.isFirstInstance);
         }
         catch (Exception)
         {
            // Any failure to create or open the mutex is treated as not being the first instance,
            // so the caller exits without signaling.
            return false;
         }
         if(this.isFirstInstance)
         {
            this.server = new PipeServer<T>();
            this.server.MessageReceived += new EventHandler<PipeServerMessageReceivedEventArgs<T>>(server_MessageReceived);
            this.server.ChangeRole(instanceMutexName);
            // Keeps the mutex reachable so the lock stays held for as long as this object lives.
            GC.KeepAlive(this.appMutex);
            return true;
         }

         if(this.appMutex != null)
         {
            // A later instance never owns the mutex, so it only closes its handle and must not
            // release it.
            this.appMutex.Dispose();
            this.appMutex = null;
         }

         var client = new PipeClient<T>();
         // Forwards the startup data to the running instance, waiting up to 3000 ms for a
         // connection.
         client.PushMessage(message, instanceMutexName, 3000);
         return false;
      }

      /// <summary>
      /// Called when a message has been received from another instance.
      /// </summary>
      private void server_MessageReceived(object sender, PipeServerMessageReceivedEventArgs<T> e)
      {
         // Copying the delegate first avoids a race where the last handler unsubscribes between
         // the null check and the call.
         var processMessageReceived = this.MessageReceived;
         if(processMessageReceived != null)
         {
            // Process the message that has arrived.
            processMessageReceived(this, e);
         }
      }
      
      #region IDisposable Members

      /// <summary>
      /// Releases the resources of this <see cref="SingleInstance{T}"/>.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         // Nothing is released during finalization; the server and mutex are freed only through
         // Dispose.
         if(!disposing)
         {
            return;
         }
         if(this.server != null)
         {
            this.server.MessageReceived -= new EventHandler<PipeServerMessageReceivedEventArgs<T>>(server_MessageReceived);
            this.server.Dispose();
            this.server = null;
         }
         if(this.appMutex != null)
         {
            // Only the owning thread may release a mutex, so release happens only when this
            // instance created it.
            if(this.isFirstInstance)
            {
               this.appMutex.ReleaseMutex();
            }
            this.appMutex.Dispose();
            this.appMutex = null;
         }
      }

      /// <summary>
      /// Releases the resources of this <see cref="SingleInstance{T}"/>.
      /// </summary>
      public void Dispose()
      {
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }

      #endregion
   }
}
