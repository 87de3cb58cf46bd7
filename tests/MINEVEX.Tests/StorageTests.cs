using System;
using System.ComponentModel;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Enums;
using MINEVEX.DAL.Storage;
using MINEVEX.DAL.Storage.Core;
using Xunit;

namespace MINEVEX.Tests
{
    /// <summary>
    /// The local database through EntityStorage.Context, as the program opens it: the SQL Server
    /// Compact file of the program folder's data folder, here a SQLite file.
    /// </summary>
    public class StorageTests
    {
        private static readonly IEntityStorage Storage = Composition.Instance.Resolve<Lazy<IEntityStorage>>().Value;

        private static AptScanOperationResult SaveOperation(params (string computer, string[] hashes)[] computers)
        {
            var operation = new AptScanOperationResult { OperationUid = Guid.NewGuid(), Started = DateTime.UtcNow, ScanMethod = ScanKind.Quick, Source = ETargetsDiscovererType.NetworkAddresses };
            foreach (var (computer, hashes) in computers)
            {
                var result = new AptScanResult { TargetUid = Guid.NewGuid(), ComputerName = computer, OperationResult = operation, Succeeded = true, TotalCount = hashes.Length };
                foreach (var hash in hashes)
                {
                    result.Modules.Add(new Module { Sha1 = hash, Name = hash + ".exe", Path = @"C:\" + hash + ".exe", AptScanResult = result, CloudVerdict = CloudVerdict.Unknown });
                }
                operation.AptScanResults.Add(result);
            }
            using (var context = Storage.Context)
            {
                context.AptScanOperationResultRepository.Add(operation);
                context.SaveChanges();
            }
            return operation;
        }

        private static void SaveCloudScan(AptScanOperationResult operation, string scanId, params (string sha1, ValkyrieVerdict verdict)[] files)
        {
            using (var context = Storage.Context)
            {
                var scan = new ValkyrieScanInfo { ApiKey = "key", ScanId = scanId, Started = DateTime.UtcNow, AptScanOperationResult = context.AptScanOperationResultRepository.GetByOperationUid(operation.OperationUid) };
                context.ValkyrieScansRepository.Add(scan);
                context.SaveChanges();
                context.ValkyrieFilesRepository.AddMany(files.Select(f => new ValkyrieFileInfo { ValkyrieScanInfoId = scan.AptScanOperationResultId, Sha1 = f.sha1, Verdict = f.verdict }).ToArray());
                context.SaveChanges();
            }
        }

        [Fact]
        public void AnOperationWithItsResultsAndModulesIsReadBack()
        {
            var saved = SaveOperation(("pc1", new[] { "aa" }), ("pc2", new[] { "bb", "cc" }));
            var target = saved.AptScanResults.Single(r => r.ComputerName == "pc2").TargetUid;

            using (var context = Storage.Context)
            {
                var operation = context.AptScanOperationResultRepository.GetByOperationUid(saved.OperationUid);
                Assert.Equal(2, operation.AptScanResults.Count);
                Assert.Equal(DateTimeKind.Utc, operation.Started.Kind);

                var result = context.AptScanResultRepository.GetByTargetUidAndOperationUid(target, saved.OperationUid);
                Assert.Equal(saved.OperationUid, result.OperationResult.OperationUid);
                Assert.Equal(new[] { "bb", "cc" }, context.ModulesRepository.GetAll(null).Where(m => m.AptScanResultId == result.Id).Select(m => m.Sha1).OrderBy(h => h));
                Assert.Null(context.AptScanOperationResultRepository.GetByOperationUid(Guid.NewGuid()));
            }
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "data", "AptDatabase.sdf")));
        }

        [Fact]
        public void VerdictsChangeOnlyForTheGivenOperationsModules()
        {
            var first = SaveOperation(("pc1", new[] { "d1", "d2", "d3" }));
            var second = SaveOperation(("pc1", new[] { "d1" }));

            using (var context = Storage.Context)
            {
                var groups = new[] { ("d1", CloudVerdict.Malware), ("d2", CloudVerdict.Safe) }.GroupBy(h => h.Item2, h => h.Item1).ToArray();
                context.ModulesRepository.UpdateVerdictByHashAndOperationUid(first.OperationUid, groups, VerdictSource.Apt);
            }

            using (var context = Storage.Context)
            {
                var modules = context.ModulesRepository.GetAll(null);
                Module Of(AptScanOperationResult operation, string hash) => modules.Single(m => m.Sha1 == hash && m.AptScanResultId == operation.AptScanResults.Single().Id);
                Assert.Equal(CloudVerdict.Malware, Of(first, "d1").CloudVerdict);
                Assert.Equal(VerdictSource.Apt, Of(first, "d1").VerdictSource);
                Assert.Equal(CloudVerdict.Safe, Of(first, "d2").CloudVerdict);
                Assert.Equal(CloudVerdict.Unknown, Of(first, "d3").CloudVerdict);
                Assert.Equal(CloudVerdict.Unknown, Of(second, "d1").CloudVerdict);
            }
        }

        [Fact]
        public void CloudScansAndFilesAreAddedAndUpdated()
        {
            var operation = SaveOperation(("pc1", new[] { "ee" }));
            SaveCloudScan(operation, "scan", ("EE", ValkyrieVerdict.Pending), ("ff", ValkyrieVerdict.PendingFls));

            using (var context = Storage.Context)
            {
                var scan = context.ValkyrieScansRepository.GetByOperationUid(operation.OperationUid);
                context.ValkyrieFilesRepository.AddOrUpdate(new ValkyrieFileInfo { ValkyrieScanInfoId = scan.AptScanOperationResultId, Sha1 = "ee", Verdict = ValkyrieVerdict.Malware, IsSubmitted = true });
                context.SaveChanges();
                Assert.Throws<DbUpdateException>(() => context.ValkyrieFilesRepository.AddOrUpdate(new ValkyrieFileInfo { ValkyrieScanInfoId = scan.AptScanOperationResultId, Sha1 = "00", Verdict = ValkyrieVerdict.Clean }));
            }

            using (var context = Storage.Context)
            {
                var files = context.ValkyrieFilesRepository.GetByScanId(context.ValkyrieScansRepository.GetByOperationUid(operation.OperationUid).AptScanOperationResultId);
                Assert.Equal("scan", context.ValkyrieScansRepository.GetByOperationUid(operation.OperationUid).ScanId);
                Assert.Equal(new[] { ("ee", ValkyrieVerdict.Malware), ("ff", ValkyrieVerdict.PendingFls) }, files.Select(f => (f.Sha1, f.Verdict)).OrderBy(f => f.Sha1));
            }
        }

        [Fact]
        public void PreviousScansAreListedWithTheirCountsAndAScansRowsAreReadBack()
        {
            // The agent's hashes keep their case; the cloud records' are lower-cased.
            var operation = SaveOperation(("pc-prev", new[] { "M1", "u1", "n1" }));
            using (var context = Storage.Context)
            {
                // The scan pipeline keeps the operation's id on each module, which joins it to the cloud records.
                foreach (var module in context.ModulesRepository.GetAll(null).Where(m => m.AptScanResultId == operation.AptScanResults.Single().Id))
                    module.OperationResultId = operation.Id;
                context.SaveChanges();
            }
            SaveCloudScan(operation, "prev", ("M1", ValkyrieVerdict.Malware), ("u1", ValkyrieVerdict.Undetected));

            using (var context = Storage.Context)
            {
                var listed = context.AptScanOperationResultRepository.Search(null).Single(o => o.OperationUid == operation.OperationUid);
                Assert.Equal((1, 1, 3, "prev"), (listed.MaliciousCount, listed.UnknownsCount, listed.FilesScanned, listed.ValkyrieOperationInfo.ScanId));

                var rows = context.AptScanResultRepository.GetByOperationUid(operation.OperationUid).Single();
                Assert.Equal("pc-prev", rows.ScanResult.ComputerName);
                Assert.Equal(new[] { ("M1", (ValkyrieVerdict?)ValkyrieVerdict.Malware), ("n1", null), ("u1", ValkyrieVerdict.Undetected) },
                    rows.Modules.Select(m => (m.Sha1, m.ValkyrieDetails?.Verdict)).OrderBy(m => m.Sha1));
            }
        }

        [Fact]
        public void SortingAndPagingGiveThePageAndTotalPages()
        {
            var operation = SaveOperation(("pc1", new[] { "p3", "p1", "p5", "p2", "p4" }));
            var resultId = operation.AptScanResults.Single().Id;

            using (var context = Storage.Context)
            {
                var paging = new Paging(2, 1, calculateTotalPages: true);
                var sorting = Sorting<Module>.OrderBy(m => m.AptScanResultId, ListSortDirection.Descending).ThenBy(m => m.Sha1);
                var page = context.ModulesRepository.GetAll(SortingAndPaging.Create(sorting, paging));

                Assert.Equal(new[] { "p3", "p4" }, page.Select(m => m.Sha1));
                Assert.True(page.All(m => m.AptScanResultId == resultId));
                Assert.True(paging.TotalPages >= 3);
            }
        }

        [Fact]
        public void ClientWinsSavesOverARowDeletedMeanwhileWhereThrowExceptionFails()
        {
            int id;
            using (var context = Storage.Context)
            {
                id = context.EmailRepository.Add(new Email { Address = "old@example.org" }).Id;
                context.SaveChanges();
                id = context.EmailRepository.EntityQuery.Single(e => e.Address == "old@example.org").Id;
            }

            using (var reader = Storage.Context)
            using (var other = Storage.Context)
            {
                var email = reader.EmailRepository.EntityQuery.Single(e => e.Id == id);
                other.EmailRepository.Remove(other.EmailRepository.EntityQuery.Single(e => e.Id == id));
                other.SaveChanges();

                email.Address = "new@example.org";
                Assert.Throws<DbUpdateConcurrencyException>(() => reader.SaveChanges());
                reader.SaveChanges(ConcurrencyResolutionStrategy.ClientWins);
            }

            using (var context = Storage.Context)
            {
                Assert.Contains(context.EmailRepository.EntityQuery.ToArray(), e => e.Address == "new@example.org");
            }
        }
    }
}
