/*
 * Keeps the process-wide spool root for print sessions, defaulting to a "sessions" folder under
 * the current directory until Configure validates, creates and write-tests an explicit root, which
 * can be set only once.
 */
using System;
using System.IO;

namespace Print_SCP
{
    internal static class PrintSpool
    {
        private static string explicitRoot;

        internal static string SessionsRoot =>
            explicitRoot ?? Path.Combine(Environment.CurrentDirectory, "sessions");

        internal static void Configure(string root)
        {
            if (explicitRoot != null)
                throw new InvalidOperationException("Spool root is already configured.");
            // Rejects relative paths and drive-relative forms like "\foo", "C:" or "C:foo", but
            // lets UNC paths like "\\server\share" through.
            if (string.IsNullOrWhiteSpace(root)
                || !Path.IsPathRooted(root)
                || root.StartsWith("\\") && !root.StartsWith("\\\\")
                || root.Length >= 2 && root[1] == ':' && (root.Length < 3 || (root[2] != '\\' && root[2] != '/')))
                throw new ArgumentException("Spool root must be an absolute Windows path.");

            string canonical = Path.GetFullPath(root);
            // After normalization, "C:\" or "C:\." equals its own root and is refused.
            if (string.Equals(
                    canonical.TrimEnd('\\', '/'),
                    Path.GetPathRoot(canonical).TrimEnd('\\', '/'),
                    StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Spool root must not be a filesystem root.");
            canonical = canonical.TrimEnd('\\', '/');

            Directory.CreateDirectory(canonical);
            if ((File.GetAttributes(canonical) & FileAttributes.ReparsePoint) != 0)
                throw new IOException("Spool root must not be a reparse point.");

            string marker = ".write-test-";
            // An exclusive, randomly named file that is deleted on close proves write access.
            using (new FileStream(
                Path.Combine(canonical, marker + Guid.NewGuid().ToString("N")),
                FileMode.CreateNew,
                FileAccess.Write,
                FileShare.None,
                1,
                FileOptions.DeleteOnClose))
            {
            }

            // Stored last, so any failed check leaves the default root in place.
            explicitRoot = canonical;
        }
    }
}
