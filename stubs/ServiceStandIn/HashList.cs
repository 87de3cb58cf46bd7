// Stand-in: the known hashes and their verdicts, one "sha1 verdict" a line, '#' starts a comment.
// A line "sha1 verdict upload" is a hash the cloud knows only once the file is uploaded to it.
using System;
using System.Collections.Generic;
using System.IO;
using Valkyrie.WebApiProvider.Enums;

public class HashList
{
    private readonly Dictionary<string, ValkyrieVerdict> _verdicts = new Dictionary<string, ValkyrieVerdict>(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, ValkyrieVerdict> _uploadVerdicts = new Dictionary<string, ValkyrieVerdict>(StringComparer.OrdinalIgnoreCase);

    public static HashList Load(string path)
    {
        var list = new HashList();
        foreach (var line in File.ReadAllLines(path))
        {
            var parts = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 2)
            {
                list._verdicts[parts[0]] = Enum.Parse<ValkyrieVerdict>(parts[1]);
            }
            else if (parts.Length == 3 && parts[2] == "upload")
            {
                list._uploadVerdicts[parts[0]] = Enum.Parse<ValkyrieVerdict>(parts[1]);
            }
        }
        return list;
    }

    public bool TryGet(string sha1, out ValkyrieVerdict verdict) => _verdicts.TryGetValue(sha1, out verdict);

    /// <summary>The verdict of an uploaded file: its upload-only entry, else its entry.</summary>
    public bool TryGetUploaded(string sha1, out ValkyrieVerdict verdict) => _uploadVerdicts.TryGetValue(sha1, out verdict) || TryGet(sha1, out verdict);
}
