/*
 * Tests two helpers of the purchasing and picking data types directly, with no program running.
 * One compares purchase order line lists; the other merges the serial-number rows of a pick list
 * by line, item and bin.
 */
using System.Collections.Generic;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using Xunit;

namespace Warehouse.Tests
{
    public class DataTests
    {
        [Fact]
        public void LineListsDifferWhenAQuantityOrTheOrderChanges()
        {
            var a = new PurchaseOrderLine { DocEntry = 1, LineNumber = 0, ItemCode = "A", Received = 1, RemainingOpenQuantity = 4 };
            var b = new PurchaseOrderLine { DocEntry = 1, LineNumber = 1, ItemCode = "B", Received = 0, RemainingOpenQuantity = 2 };
            var a2 = new PurchaseOrderLine { DocEntry = 1, LineNumber = 0, ItemCode = "A", Received = 2, RemainingOpenQuantity = 3 };

            // The lists are equal only with the same lines in the same order; swapping a and b is
            // enough to make them differ.
            Assert.True(PurchaseOrderLine.AreTheSame(new List<PurchaseOrderLine> { a, b }, new List<PurchaseOrderLine> { a, b }));
            Assert.False(PurchaseOrderLine.AreTheSame(new List<PurchaseOrderLine> { a, b }, new List<PurchaseOrderLine> { b, a }));
            Assert.False(PurchaseOrderLine.AreTheSame(new List<PurchaseOrderLine> { a, b }, new List<PurchaseOrderLine> { a2, b }));
            // A null second list gives false instead of an exception.
            Assert.False(PurchaseOrderLine.AreTheSame(new List<PurchaseOrderLine> { a }, null));
        }

        [Fact]
        public void SerialPickRowsMergeByLineItemAndBinWhileOtherRowsPassThrough()
        {
            var serial = VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers;
            var rows = new List<PickListLineSerBatBin>
            {
                new PickListLineSerBatBin { AbsEntry = 7, LineNumber = 0, ItemCode = "S", WarehouseCode = "01", BinInternalNumber = 3, ManagementMethod = serial, SerialNumber = "S1", PlannedQuantity = 1, PickedQuantity = 1 },
                new PickListLineSerBatBin { AbsEntry = 7, LineNumber = 0, ItemCode = "S", WarehouseCode = "01", BinInternalNumber = 3, ManagementMethod = serial, SerialNumber = "S2", PlannedQuantity = 1 },
                new PickListLineSerBatBin { AbsEntry = 7, LineNumber = 0, ItemCode = "S", WarehouseCode = "01", BinInternalNumber = 4, ManagementMethod = serial, SerialNumber = "S3", PlannedQuantity = 1 },
                new PickListLineSerBatBin { AbsEntry = 7, LineNumber = 1, ItemCode = "B", WarehouseCode = "01", BinInternalNumber = 3, BatchNumber = "B1", PlannedQuantity = 5 },
            };

            var merged = PickListLineSerBatBin.MergeSerialsByItemCodeAndBinLocation(rows);

            Assert.Equal(3, merged.Count);
            // The merged row carries -1 as its serial and keeps both source rows. Its quantities
            // are summed: planned 1 + 1 = 2, picked 1 + 0 = 1.
            Assert.Equal("-1", merged[0].SerialNumber);
            Assert.Equal(2, merged[0].MergedSerBatBins.Count);
            Assert.Equal(2, merged[0].PlannedQuantity);
            Assert.Equal(1, merged[0].PickedQuantity);
            Assert.Single(merged[1].MergedSerBatBins);
            // The batch row comes back as the very same object, at the end of the list.
            Assert.Same(rows[3], merged[2]);
        }
    }
}
