/*
 * Runs an SMTP server on a free loopback port and acts as its own message store, so each received
 * message is appended to the public lists and a test can block until one arrives. The constructor
 * makes a self-signed certificate and sets the process-wide certificate check to accept only that
 * certificate. It then starts the server on a background task tied to stop. SaveAsync and Received
 * meet on the lock of mails, and Dispose cancels the server.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Protocol;
using SmtpServer.Storage;

/// <summary>
/// A local SMTP server for the feedback mail, on 127.0.0.1: STARTTLS with a certificate made
/// here, which the tests' mail client trusts and no other, and each mail kept with whether it
/// came over TLS.
/// </summary>
public class MailServer : MessageStore, IDisposable {
	/// <summary>
	/// Filled in step under the lock on mails, so entry i of overTls belongs to entry i of mails.
	/// </summary>
	public readonly List<string> mails = new List<string> ();
	public readonly List<bool> overTls = new List<bool> ();
	public readonly int port;
	readonly CancellationTokenSource stop = new CancellationTokenSource ();

	public MailServer () {
		X509Certificate2 certificate;
		using (RSA key = RSA.Create (2048)) {
			CertificateRequest request = new CertificateRequest ("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			// Valid from a day before now to a day after. The PFX round trip gives a certificate
			// that carries its private key for the TLS endpoint.
			certificate = X509CertificateLoader.LoadPkcs12 (request.CreateSelfSigned (DateTimeOffset.Now.AddDays (-1), DateTimeOffset.Now.AddDays (1)).Export (X509ContentType.Pfx), null);
		}
		// This callback is static: a later MailServer replaces it. A certificate passes only if
		// its hash equals this one, whatever chain errors it has.
		ServicePointManager.ServerCertificateValidationCallback = (sender, presented, chain, errors) => presented.GetCertHashString () == certificate.GetCertHashString ();
		port = FreePort ();
		ISmtpServerOptions options = new SmtpServerOptionsBuilder ().ServerName ("127.0.0.1")
			.Endpoint (e => e.Endpoint (new IPEndPoint (IPAddress.Loopback, port)).Certificate (certificate)).Build ();
		SmtpServer.ComponentModel.ServiceProvider services = new SmtpServer.ComponentModel.ServiceProvider ();
		services.Add (this);
		new SmtpServer.SmtpServer (options, services).StartAsync (stop.Token);
	}

	public static int FreePort () {
		// Binding port 0 lets the OS pick a port, which is read and then released.
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int free = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		return free;
	}

	public override Task<SmtpResponse> SaveAsync (ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken token) {
		lock (mails) {
			mails.Add (Encoding.UTF8.GetString (buffer.ToArray ()));
			// IsSecure records whether the session was on TLS when this message arrived. The reply
			// is always Ok.
			overTls.Add (context.Pipe.IsSecure);
			Monitor.PulseAll (mails);
		}
		return Task.FromResult (SmtpResponse.Ok);
	}

	// Waits up to 10 s for the first mail.
	public bool Received () {
		lock (mails) {
			// The count is checked before waiting so that a mail saved before the call is seen. A
			// single pulse or the timeout ends the wait.
			if (mails.Count == 0)
				Monitor.Wait (mails, 10000);
			return mails.Count > 0;
		}
	}

	public void Dispose () {
		stop.Cancel ();
	}
}
