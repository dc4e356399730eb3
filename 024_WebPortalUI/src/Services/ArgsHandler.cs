/*
 * Maps command-line flags to actions and runs at most one of them. The map is built lazily on
 * first access, and ParseAndHandle passes the full argument list to the chosen action. "--service"
 * only sets Options.RunService and returns; the other flags run console tools for encrypting
 * secrets and hashing passwords, which either loop until interrupted or exit the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WebPortal.Types;
using WebPortal.Types.Crypto;

namespace WebPortal.UI.Services
{
	public class OptionArgs
	{
		public bool RunService { get; set; } = false;
	}

	public class ArgsHandler
	{
		private const string SecretKey = "<encryption-key>";

		public static OptionArgs Options { get; } = new OptionArgs();

		private static readonly Lazy<Dictionary<string, Action<List<string>>>> lazyHandlerMap = new(() => { return MakeHandlerMap(); });
		private static Dictionary<string, Action<List<string>>> HandlerMap
		{
			get
			{
				return lazyHandlerMap.Value;
			}
		}

		public static void ParseAndHandle(List<string> args)
		{
			// Flags match case-insensitively anywhere in args; when several are present, only the
			// first matching map entry runs, and with no match nothing happens.
			HandlerMap.Where((kv) => args.Any((arg) => string.Compare(arg, kv.Key, true) == 0)).Select((kv) => kv.Value).FirstOrDefault()?.Invoke(args);
		}

		private static Dictionary<string, Action<List<string>>> MakeHandlerMap()
		{
			var ret = new Dictionary<string, Action<List<string>>>();

			ret.Add("--service", (args) =>
			{
				Options.RunService = true;
			});

			ret.Add("--secrets", (args) =>
			{
				Console.WriteLine("Secrets Encryption, ctrl-c to exit");
				for (; ; )
				{
					Console.Write("\nRaw value: ");
					// Each round encrypts a typed line, then decrypts a pasted line so an
					// encrypted value can be checked; the loop never ends on its own, so
					// ParseAndHandle does not return.
					Console.WriteLine(Rijndael.Encrypt(Console.ReadLine(), SecretKey));

					Console.Write("\nPaste encrypted value to validate: ");
					Console.WriteLine("\nDecrypted: " + Rijndael.Decrypt(Console.ReadLine(), SecretKey));
				}
			});

			ret.Add("--secrets-automation", (args) =>
			{
				var key = Console.ReadLine();
				Console.WriteLine(key);
				var encrypted = Rijndael.Encrypt(key, SecretKey);
				Console.WriteLine(encrypted);
				// Exits with code 0 after a single value, so the output is just the input line
				// followed by its encrypted form.
				Environment.Exit(0);
			});

			ret.Add("--password-hash", (args) =>
			{
				Console.WriteLine("Password Hashing, ctrl-c to exit");
				for (; ; )
				{
					Console.Write("\nPassword: ");
					var pw = Console.ReadLine();
					Console.WriteLine(PasswordHash.HashPassword(pw));

					Console.Write("\nPaste hash to validate: ");
					// Validates the pasted hash against the password typed in the same round.
					Console.WriteLine("\nValid: " + PasswordHash.ValidatePassword(pw, Console.ReadLine()).ToString());
				}
			});

			return ret;
		}
	}
}
