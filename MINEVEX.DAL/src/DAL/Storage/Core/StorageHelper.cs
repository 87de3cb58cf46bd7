/*
 * Wraps DbContext.SaveChanges with error handling and logging. The save is retried in a loop. On
 * an optimistic concurrency conflict, the chosen strategy either gives up, reloads the conflicting
 * entries from the database, or refreshes their original values while keeping the client's
 * changes, and then the loop saves again. Other update errors are logged and reported as zero
 * rows, while validation failures are logged entity by entity and rethrown. Each conflict counts
 * toward a cap, after which it propagates to the caller.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Text;

using MINEVEX.Common;

namespace MINEVEX.DAL.Storage.Core
{
    /// <summary>
    /// Helper extension methods for storage.
    /// </summary>
    internal static class StorageHelper
    {
        /// <summary>
        /// Saves all changes made in this context to the underlying database with concurrency resolution.
        /// </summary>
        public static int SaveChangesWithErrorsHandling(this DbContext context, ConcurrencyResolutionStrategy strategy)
        {
            if (context == null) throw new ArgumentNullException("context");

            // Counts concurrency failures across attempts; it drives both the retry cap and the
            // success log written after a resolved conflict.
            var exceptionCounter = 0;

            while (true)
            {
                try
                {
                    var rowsAffected = context.SaveChanges();
                    if (exceptionCounter > 0)
                        LogHelper.Trace(TraceEventType.Warning,
                            "Concurrency update issue was succesfully resolved. Tries: {0}", exceptionCounter);
                    return rowsAffected;
                }
                catch (DbUpdateConcurrencyException ce)
                {
                    // This handler sits before the DbUpdateException one because
                    // DbUpdateConcurrencyException derives from it and must be caught first.
                    exceptionCounter++;

                    if (!HandleConcurrencyException(ce, context, strategy, exceptionCounter))
                    {
                        // A bare throw rethrows the original conflict with its stack trace intact.
                        throw;
                    }
                }
                catch (DbUpdateException ue)
                {
                    LogHelper.Trace(TraceEventType.Error, ue.Message);

                    // Other update failures end the loop with a result of 0 rows affected instead
                    // of an exception; the log entry is the only trace of the error.
                    return 0;
                }
                catch (DbEntityValidationException ve)
                {
                    // Every failing entity is logged before the exception is rethrown unchanged.
                    foreach (var validationResult in ve.EntityValidationErrors)
                    {
                        LogValidationError(validationResult);
                    }

                    throw;
                }
            }
        }

        private static bool HandleConcurrencyException(DbUpdateConcurrencyException exception, DbContext context,
            ConcurrencyResolutionStrategy strategy, int exceptionCounter)
        {
            LogHelper.Trace(TraceEventType.Verbose,
                "Concurrency issue stack trace:\n{0}", new StackTrace(true));


            // With a cap of 10 and the counter already incremented, conflicts 1 to 9 can be
            // resolved and retried, and the 10th propagates whatever the strategy.
            if (exceptionCounter < ConcurrencyRetriesMaxNumber)
            {
                switch (strategy)
                {
                    case ConcurrencyResolutionStrategy.ThrowException:
                        // ThrowException gives up on the first conflict, so no retry happens.
                        return false;
                    case ConcurrencyResolutionStrategy.StoreWins:
                        // Store wins: Reload replaces the entries' values with the database
                        // values, so the retried save has no pending change for them.
                        ApplyStoreWinsStrategy(exception);
                        return true;
                    case ConcurrencyResolutionStrategy.ClientWins:
                        ApplyClientWinsStrategy(exception, context);
                        return true;
                    default:
                        throw new ArgumentOutOfRangeException("strategy");
                }
            }

            return false;
        }

        private static void ApplyStoreWinsStrategy(DbUpdateConcurrencyException exception)
        {
            foreach (var entry in exception.Entries)
            {
                entry.Reload();
            }
        }

        /// <summary>
        /// Client wins: brings each conflicting entry in line with the database while keeping the
        /// client's intended change, so the next SaveChanges retries that change against current
        /// values.
        /// </summary>
        private static void ApplyClientWinsStrategy(DbUpdateConcurrencyException exception, DbContext context)
        {
            foreach (var entry in exception.Entries)
            {
                switch (entry.State)
                {
                    case EntityState.Deleted:
                        entry.Reload();
                        // Reload detaches the entry when its row no longer exists, leaving nothing
                        // to delete. Otherwise the entry is marked Deleted again, because Reload
                        // reset its state.
                        if (entry.State == EntityState.Detached) continue;
                        entry.State = EntityState.Deleted;
                        break;
                    case EntityState.Modified:
                        // The client's values are cloned first because Reload overwrites them with
                        // database values.
                        var currentValues = entry.CurrentValues.Clone();
                        entry.Reload();

                        if (entry.State == EntityState.Detached)
                        {
                            // The row is gone from the database, so the entity is added back as a
                            // new row; GetObjectType maps a proxy type to its entity type so that
                            // the right set is used.
                            context.Set(ObjectContext.GetObjectType(entry.Entity.GetType())).Add(entry.Entity);
                        }
                        else
                        {
                            entry.Reload();
                            // Reapplying the cloned values marks changed properties as modified
                            // against the freshly loaded original values.
                            entry.CurrentValues.SetValues(currentValues);
                        }
                        break;
                    default:
                        // For other states only the original values are refreshed, so the next
                        // save's concurrency check compares against what the database now holds.
                        entry.OriginalValues.SetValues(entry.GetDatabaseValues());
                        break;
                }

            }
        }

        private static int ConcurrencyRetriesMaxNumber { get { return 10; } }

        /// <summary>
        /// Builds one verbose log message per failed entity. It has a header with the state, type
        /// name, result and error count, then each property error, then original values for
        /// modified entries and current values for modified or added ones.
        /// </summary>
        internal static void LogValidationError(DbEntityValidationResult validationResult)
        {
            var stringBuilder = new StringBuilder();

            var entity = validationResult.Entry;

            var prefix = "";
            // The prefix is empty for the header line and becomes four spaces for the indented
            // sections below.
            stringBuilder.AppendFormat("{0}Saving {1} entity of type '{2}' {3} with {4} validation error(s):\n",
                prefix,
                entity.State.ToString().ToLower(),
                entity.Entity.GetType().Name,
                validationResult.IsValid ? "succeeded" : "failed",
                validationResult.ValidationErrors.Count);

            prefix = "    ";

            stringBuilder.AppendLine();

            stringBuilder.AppendFormat("{0}Properties in error:\n{0}------\n", prefix);
            foreach (var validationError in validationResult.ValidationErrors)
                stringBuilder.AppendFormat("{0}{1}: {2}\n", prefix, validationError.PropertyName, validationError.ErrorMessage);

            stringBuilder.AppendLine();

            if (entity.State == EntityState.Modified)
            {
                stringBuilder.AppendFormat("{0}Original values:\n{0}------\n", prefix);
                foreach (var originalValueName in entity.OriginalValues.PropertyNames)
                {
                    var originalValue = entity.OriginalValues[originalValueName];
                    // Byte arrays are written as dash-separated hex pairs; bytes 1, 162 and 255
                    // appear as 01-A2-FF.
                    if (originalValue is byte[])
                        originalValue = BitConverter.ToString((byte[])originalValue);

                    // Null and DBNull both print as (null); other values are quoted.
                    stringBuilder.AppendFormat("{0}{1} = {2}\n", prefix, originalValueName,
                        originalValue == null || originalValue is DBNull
                            ? "(null)"
                            : "'" + (originalValue == null ? "" : originalValue.ToString()) + "'");
                }

                stringBuilder.AppendLine();
            }

            // Deleted or unchanged entities get no value listing, only the header and the property
            // errors.
            if (entity.State == EntityState.Modified || entity.State == EntityState.Added)
            {
                stringBuilder.AppendFormat("{0}Current values:\n{0}------\n", prefix);
                foreach (var currentValueName in entity.CurrentValues.PropertyNames)
                {
                    var currentValue = entity.CurrentValues[currentValueName];
                    if (currentValue is byte[])
                        currentValue = BitConverter.ToString((byte[])currentValue);

                    stringBuilder.AppendFormat("{0}{1} = {2}\n", prefix, currentValueName,
                        currentValue == null || currentValue is DBNull
                            ? "(null)"
                            : "'" + (currentValue == null ? "" : currentValue.ToString()) + "'");
                }
            }
            
            LogHelper.Trace(TraceEventType.Verbose, stringBuilder.ToString());
        }
    }
}
