/*
 * Callback shapes for the asynchronous HTTP helpers; each receives the error (null on success) and
 * the caller's state.
 */
using System;

namespace MelraRel.Utilities
{
    public delegate void DownloadStringCompleted(Exception error, string content, object state);
    public delegate void DownloadFileCompleted(Exception error, byte[] fileData, object state);
    public delegate void UploadFileCompleted(Exception error, object state);
}
