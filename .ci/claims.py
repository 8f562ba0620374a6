#!/usr/bin/env python3
"""Lists each .cs file of the tree that no csproj compiles or holds in its Pending/KeptOut group,
and each file claimed twice; prints the pending count per project. Exits 1 on an unclaimed file.
With --kept-out, prints the KeptOut files of every project with their reasons, as the README lists them."""
import glob, os, re, subprocess, sys, collections
os.chdir(os.path.join(os.path.dirname(__file__), '..'))
files = [f for f in subprocess.run(['git', 'ls-files', '*.cs'], capture_output=True, text=True).stdout.split('\n')
         if f and not f.startswith(('tests/', 'stubs/'))]
claims, pending = collections.Counter(), collections.Counter()
for proj in glob.glob('**/*.csproj', recursive=True):
    d, text = os.path.dirname(proj), open(proj).read()
    for kind, path in re.findall(r'<Compile (Include|Remove)="([^"*]+)"', text):
        path = os.path.normpath(os.path.join(d, path.replace('\\', '/')))
        if kind == 'Include':
            claims[path] += 1
        else:
            pending[os.path.basename(proj)] += 1
if sys.argv[1:] == ['--kept-out']:
    for proj in sorted(glob.glob('**/*.csproj', recursive=True)):
        group = re.search(r'<ItemGroup Label="KeptOut">(.*?)</ItemGroup>', open(proj).read(), re.S)
        rows = re.findall(r'<!--\s*(.*?)\s*-->\s*<Compile Remove="([^"]+)"', group.group(1), re.S) if group else []
        if rows:
            print('\n### %s\n' % os.path.basename(proj)[:-len('.csproj')])
            for why, path in rows:
                print('- `%s`: %s' % (os.path.normpath(os.path.join(os.path.dirname(proj), path)), ' '.join(why.split())))
    sys.exit(0)
bad = [f for f in files if claims[f] != 1]
for f in bad:
    print('%s: claimed %d times' % (f, claims[f]))
for p, n in sorted(pending.items()):
    print('%5d pending or kept out  %s' % (n, p))
print('%d files, %d unclaimed or claimed twice' % (len(files), len(bad)))
sys.exit(1 if bad else 0)
