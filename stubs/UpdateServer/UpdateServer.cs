// Stand-in for the program's update server (the real one can't be had): serves files from a folder over HTTP on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UpdateServer
{
	/// <summary>
	/// A tiny HTTP server: UpdateServer PORT FOLDER.
	/// Listens on 127.0.0.1:PORT only and answers GET requests with the files under FOLDER,
	/// one connection at a time, forever. The request line may hold a whole URL (as sent to
	/// a proxy, e.g. "GET http://host/ncrypt/build.txt HTTP/1.1") or a plain path.
	/// </summary>
	public class Program
	{
		public static void Main( string[] args )
		{
			if( args.Length < 2 )
				throw new ArgumentException( "usage: UpdateServer PORT FOLDER" );
			int port = int.Parse( args[0] );
			string root = Path.GetFullPath( args[1] ).TrimEnd( Path.DirectorySeparatorChar )
				+ Path.DirectorySeparatorChar;

			TcpListener listener = new TcpListener( IPAddress.Loopback, port );
			listener.Start();
			while( true )
			{
				TcpClient client = listener.AcceptTcpClient();
				try
				{
					Serve( client, root );
				}
				catch( Exception )
				{
					// a broken connection must not stop the server
				}
				finally
				{
					client.Close();
				}
			}
		}

		private static void Serve( TcpClient client, string root )
		{
			client.ReceiveTimeout = 10000;
			client.SendTimeout = 10000;
			NetworkStream stream = client.GetStream();

			string requestLine = ReadLine( stream );
			if( requestLine == null )
				return;
			// read the headers up to the blank line
			string header = ReadLine( stream );
			while( header != null && header.Length > 0 )
				header = ReadLine( stream );

			string[] parts = requestLine.Split( ' ' );
			string file = ( parts.Length >= 2 ) ? MapPath( parts[1], root ) : null;

			if( file != null && File.Exists( file ) )
			{
				byte[] body = File.ReadAllBytes( file );
				Answer( stream, "200 OK", body );
			}
			else
			{
				Answer( stream, "404 Not Found", Encoding.ASCII.GetBytes( "Not Found" ) );
			}
		}

		/// <summary>
		/// Turns the request target (whole URL or path) into a file under root, or null.
		/// </summary>
		private static string MapPath( string target, string root )
		{
			// a whole URL stays as it is; a path is taken against any host
			Uri uri;
			if( ! Uri.TryCreate( new Uri( "http://localhost/" ), target, out uri ) )
				return null;
			string path = Uri.UnescapeDataString( uri.AbsolutePath ).TrimStart( '/' );
			if( path.Length == 0 )
				return null;

			string full = Path.GetFullPath( Path.Combine( root,
				path.Replace( '/', Path.DirectorySeparatorChar ) ) );
			if( !full.StartsWith( root, StringComparison.Ordinal ) )
				return null;
			return full;
		}

		private static void Answer( NetworkStream stream, string status, byte[] body )
		{
			string head = "HTTP/1.1 " + status + "\r\n"
				+ "Content-Type: text/plain\r\n"
				+ "Content-Length: " + body.Length + "\r\n"
				+ "Connection: close\r\n"
				+ "\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes( head );
			stream.Write( headBytes, 0, headBytes.Length );
			stream.Write( body, 0, body.Length );
			stream.Flush();
		}

		/// <summary>
		/// Reads one line (ending in LF, CR dropped) byte by byte, so nothing past the
		/// headers is consumed. Returns null when the connection ends first.
		/// </summary>
		private static string ReadLine( NetworkStream stream )
		{
			StringBuilder line = new StringBuilder();
			while( true )
			{
				int b = stream.ReadByte();
				if( b < 0 )
					return ( line.Length > 0 ) ? line.ToString() : null;
				if( b == '\n' )
					return line.ToString().TrimEnd( '\r' );
				line.Append( (char) b );
				if( line.Length > 8192 )
					throw new IOException( "request line too long" );
			}
		}
	}
}
