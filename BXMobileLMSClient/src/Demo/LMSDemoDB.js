{
 "Employees": [
  {
   "EmployeeID": 1,
   "FirstName": "Ada",
   "LastName": "Marsh",
   "PINCode": "1111",
   "Password": "demo",
   "BranchId": 1,
   "IsActive": true,
   "CanUseLMSTerminal": true,
   "AutForPickingDelivery": true,
   "UserID": 1,
   "SurveyCompleted": false
  },
  {
   "EmployeeID": 2,
   "FirstName": "Bo",
   "LastName": "Lindqvist",
   "PINCode": "2222",
   "Password": "secret",
   "BranchId": 2,
   "IsActive": true,
   "CanUseLMSTerminal": true,
   "AutForPickingDelivery": false,
   "UserID": 2,
   "SurveyCompleted": true
  },
  {
   "EmployeeID": 3,
   "FirstName": "Cy",
   "LastName": "Rowan",
   "PINCode": "3333",
   "Password": "rover",
   "BranchId": 0,
   "IsActive": true,
   "CanUseLMSTerminal": true,
   "AutForPickingDelivery": false,
   "DiagnosticLoggingEnable": true,
   "UserID": 3,
   "SurveyCompleted": true
  }
 ],
 "BusinessPlaces": [
  {
   "BranchId": 1,
   "BranchName": "North depot"
  },
  {
   "BranchId": 2,
   "BranchName": "South depot"
  }
 ],
 "Printers": [
  {
   "Code": "PRN1",
   "Description": "Label printer dock 1"
  },
  {
   "Code": "PRN2",
   "Description": "Office printer"
  }
 ],
 "BusinessPartners": [
  {
   "CardCode": "C100",
   "CardName": "Greenfield Hardware",
   "CardType": 0
  },
  {
   "CardCode": "C200",
   "CardName": "Riverside Workshop",
   "CardType": 0
  },
  {
   "CardCode": "V100",
   "CardName": "Oakline Supplies",
   "CardType": 1
  },
  {
   "CardCode": "V200",
   "CardName": "Bluestone Metals",
   "CardType": 1
  }
 ],
 "Warehouses": [
  {
   "WarehouseCode": "01",
   "WarehouseName": "Main warehouse",
   "BinActivated": true,
   "ReceivingBinLocations": [
    {
     "BinLocationCode": "01-REC",
     "InternalNumber": 3,
     "WarehouseCode": "01",
     "Description": "Receiving"
    }
   ]
  },
  {
   "WarehouseCode": "02",
   "WarehouseName": "Shop floor",
   "BinActivated": false
  }
 ],
 "BinLocations": [
  {
   "BinLocationCode": "01-A01",
   "Description": "Aisle A shelf 1",
   "InternalNumber": 1,
   "WarehouseCode": "01"
  },
  {
   "BinLocationCode": "01-A02",
   "Description": "Aisle A shelf 2",
   "InternalNumber": 2,
   "WarehouseCode": "01"
  },
  {
   "BinLocationCode": "01-REC",
   "Description": "Receiving",
   "InternalNumber": 3,
   "WarehouseCode": "01"
  },
  {
   "BinLocationCode": "01-B01",
   "Description": "Aisle B shelf 1",
   "InternalNumber": 5,
   "WarehouseCode": "01"
  },
  {
   "BinLocationCode": "01-X99",
   "Description": "Old shelf",
   "InternalNumber": 4,
   "WarehouseCode": "01",
   "IsInactive": true
  }
 ],
 "UoMs": [
  {
   "AbsEntry": 1,
   "UoMCode": "PCS",
   "UoMName": "Piece"
  },
  {
   "AbsEntry": 2,
   "UoMCode": "BOX",
   "UoMName": "Box of 10"
  },
  {
   "AbsEntry": 3,
   "UoMCode": "L",
   "UoMName": "Litre"
  }
 ],
 "UoMGroups": [
  {
   "AbsEntry": 1,
   "GroupName": "Pieces and boxes"
  },
  {
   "AbsEntry": 2,
   "GroupName": "Litres"
  }
 ],
 "UoMGroupDetails": [
  {
   "UoMGroupAbsEntry": 1,
   "UoMAbsEntry": 1,
   "UoMCode": "PCS",
   "UoMName": "Piece",
   "BaseUoMCode": "PCS",
   "BaseQuantity": 1,
   "AlternativeQuantity": 1,
   "UdfFactor": 1
  },
  {
   "UoMGroupAbsEntry": 1,
   "UoMAbsEntry": 2,
   "UoMCode": "BOX",
   "UoMName": "Box of 10",
   "BaseUoMCode": "PCS",
   "BaseQuantity": 10,
   "AlternativeQuantity": 1,
   "UdfFactor": 10
  },
  {
   "UoMGroupAbsEntry": 2,
   "UoMAbsEntry": 3,
   "UoMCode": "L",
   "UoMName": "Litre",
   "BaseUoMCode": "L",
   "BaseQuantity": 1,
   "AlternativeQuantity": 1,
   "UdfFactor": 1
  }
 ],
 "Items": [
  {
   "ItemCode": "I001",
   "ItemName": "Hex bolt M8",
   "ManageBatchNumbers": false,
   "ManageSerialNumbers": false,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000015",
     "UoMAbsEntry": 1
    },
    {
     "BarCodeCode": "2000000000022",
     "UoMAbsEntry": 2
    }
   ],
   "UoMGroup": 1,
   "InventoryUoM": {
    "AbsEntry": 1,
    "UoMCode": "PCS",
    "UoMName": "PCS"
   },
   "InventoryUoMName": "PCS",
   "InventoryUoMEntry": 1,
   "InventoryCountingUoMEntry": 1,
   "PurchaseUnit": "BOX",
   "PurchaseUoMEntry": 2,
   "PurchaseItemPerUnit": 10,
   "SalesUnit": "PCS",
   "SalesUoMEntry": 1,
   "SalesUnitMsr": 1
  },
  {
   "ItemCode": "I002",
   "ItemName": "Cable reel 50 m",
   "ManageBatchNumbers": false,
   "ManageSerialNumbers": false,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000039",
     "UoMAbsEntry": 1
    }
   ],
   "UoMGroup": 1,
   "InventoryUoM": {
    "AbsEntry": 1,
    "UoMCode": "PCS",
    "UoMName": "PCS"
   },
   "InventoryUoMName": "PCS",
   "InventoryUoMEntry": 1,
   "InventoryCountingUoMEntry": 1,
   "PurchaseUnit": "PCS",
   "PurchaseUoMEntry": 1,
   "PurchaseItemPerUnit": 1,
   "SalesUnit": "PCS",
   "SalesUoMEntry": 1,
   "SalesUnitMsr": 1
  },
  {
   "ItemCode": "B001",
   "ItemName": "Sealant cartridge",
   "ManageBatchNumbers": true,
   "ManageSerialNumbers": false,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000046",
     "UoMAbsEntry": 1
    }
   ],
   "UoMGroup": 1,
   "InventoryUoM": {
    "AbsEntry": 1,
    "UoMCode": "PCS",
    "UoMName": "PCS"
   },
   "InventoryUoMName": "PCS",
   "InventoryUoMEntry": 1,
   "InventoryCountingUoMEntry": 1,
   "PurchaseUnit": "BOX",
   "PurchaseUoMEntry": 2,
   "PurchaseItemPerUnit": 10,
   "SalesUnit": "PCS",
   "SalesUoMEntry": 1,
   "SalesUnitMsr": 1
  },
  {
   "ItemCode": "B002",
   "ItemName": "Machine oil",
   "ManageBatchNumbers": true,
   "ManageSerialNumbers": false,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000053",
     "UoMAbsEntry": 3
    }
   ],
   "UoMGroup": 2,
   "InventoryUoM": {
    "AbsEntry": 3,
    "UoMCode": "L",
    "UoMName": "L"
   },
   "InventoryUoMName": "L",
   "InventoryUoMEntry": 3,
   "InventoryCountingUoMEntry": 3,
   "PurchaseUnit": "L",
   "PurchaseUoMEntry": 3,
   "PurchaseItemPerUnit": 1,
   "SalesUnit": "L",
   "SalesUoMEntry": 3,
   "SalesUnitMsr": 1
  },
  {
   "ItemCode": "S001",
   "ItemName": "Hand scanner",
   "ManageBatchNumbers": false,
   "ManageSerialNumbers": true,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000060",
     "UoMAbsEntry": 1
    }
   ],
   "UoMGroup": 1,
   "InventoryUoM": {
    "AbsEntry": 1,
    "UoMCode": "PCS",
    "UoMName": "PCS"
   },
   "InventoryUoMName": "PCS",
   "InventoryUoMEntry": 1,
   "InventoryCountingUoMEntry": 1,
   "PurchaseUnit": "PCS",
   "PurchaseUoMEntry": 1,
   "PurchaseItemPerUnit": 1,
   "SalesUnit": "PCS",
   "SalesUoMEntry": 1,
   "SalesUnitMsr": 1
  },
  {
   "ItemCode": "S002",
   "ItemName": "Label printer",
   "ManageBatchNumbers": false,
   "ManageSerialNumbers": true,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000077",
     "UoMAbsEntry": 1
    }
   ],
   "UoMGroup": 1,
   "InventoryUoM": {
    "AbsEntry": 1,
    "UoMCode": "PCS",
    "UoMName": "PCS"
   },
   "InventoryUoMName": "PCS",
   "InventoryUoMEntry": 1,
   "InventoryCountingUoMEntry": 1,
   "PurchaseUnit": "PCS",
   "PurchaseUoMEntry": 1,
   "PurchaseItemPerUnit": 1,
   "SalesUnit": "PCS",
   "SalesUoMEntry": 1,
   "SalesUnitMsr": 1
  },
  {
   "ItemCode": "P001",
   "ItemName": "Workbench",
   "ManageBatchNumbers": false,
   "ManageSerialNumbers": false,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000084",
     "UoMAbsEntry": 1
    }
   ],
   "UoMGroup": 1,
   "InventoryUoM": {
    "AbsEntry": 1,
    "UoMCode": "PCS",
    "UoMName": "PCS"
   },
   "InventoryUoMName": "PCS",
   "InventoryUoMEntry": 1,
   "InventoryCountingUoMEntry": 1,
   "PurchaseUnit": "PCS",
   "PurchaseUoMEntry": 1,
   "PurchaseItemPerUnit": 1,
   "SalesUnit": "PCS",
   "SalesUoMEntry": 1,
   "SalesUnitMsr": 1
  },
  {
   "ItemCode": "P002",
   "ItemName": "Wood shavings bag",
   "ManageBatchNumbers": false,
   "ManageSerialNumbers": false,
   "IsInventoryItem": true,
   "IsSalesItem": true,
   "IsPurchaseItem": true,
   "BarCodes": [
    {
     "BarCodeCode": "2000000000091",
     "UoMAbsEntry": 1
    }
   ],
   "UoMGroup": 1,
   "InventoryUoM": {
    "AbsEntry": 1,
    "UoMCode": "PCS",
    "UoMName": "PCS"
   },
   "InventoryUoMName": "PCS",
   "InventoryUoMEntry": 1,
   "InventoryCountingUoMEntry": 1,
   "PurchaseUnit": "PCS",
   "PurchaseUoMEntry": 1,
   "PurchaseItemPerUnit": 1,
   "SalesUnit": "PCS",
   "SalesUoMEntry": 1,
   "SalesUnitMsr": 1
  }
 ],
 "Batches": [
  {
   "AbsEntry": 1,
   "SysNumber": 1,
   "ItemCode": "B001",
   "BatchNumber": "SEAL-2601"
  },
  {
   "AbsEntry": 2,
   "SysNumber": 2,
   "ItemCode": "B001",
   "BatchNumber": "SEAL-2602"
  },
  {
   "AbsEntry": 3,
   "SysNumber": 1,
   "ItemCode": "B002",
   "BatchNumber": "OIL-2611"
  },
  {
   "AbsEntry": 4,
   "SysNumber": 3,
   "ItemCode": "B002",
   "BatchNumber": "OIL-2691"
  },
  {
   "AbsEntry": 5,
   "SysNumber": 4,
   "ItemCode": "B002",
   "BatchNumber": "OIL-2692"
  },
  {
   "AbsEntry": 6,
   "SysNumber": 5,
   "ItemCode": "B002",
   "BatchNumber": "OIL-2693"
  }
 ],
 "Serials": [
  {
   "SystemSerialNumber": 1,
   "ItemCode": "S001",
   "SerialNumber": "HS-0001"
  },
  {
   "SystemSerialNumber": 2,
   "ItemCode": "S001",
   "SerialNumber": "HS-0002"
  },
  {
   "SystemSerialNumber": 3,
   "ItemCode": "S001",
   "SerialNumber": "HS-0003"
  },
  {
   "SystemSerialNumber": 4,
   "ItemCode": "S002",
   "SerialNumber": "LP-0001"
  },
  {
   "SystemSerialNumber": 5,
   "ItemCode": "S002",
   "SerialNumber": "LP-0002"
  },
  {
   "SystemSerialNumber": 6,
   "ItemCode": "S001",
   "SerialNumber": "HS-0004"
  }
 ],
 "BinLocationStocksNormal": [
  {
   "ItemCode": "I001",
   "BinLocationCode": "01-A01",
   "WarehouseCode": "01",
   "OnHandQuantity": 500
  },
  {
   "ItemCode": "I002",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "OnHandQuantity": 20
  },
  {
   "ItemCode": "P001",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "OnHandQuantity": 3
  },
  {
   "ItemCode": "P002",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "OnHandQuantity": 12
  },
  {
   "ItemCode": "I002",
   "BinLocationCode": "01-REC",
   "WarehouseCode": "01",
   "OnHandQuantity": 5
  },
  {
   "ItemCode": "I001",
   "BinLocationCode": "01-B01",
   "WarehouseCode": "01",
   "OnHandQuantity": 10
  }
 ],
 "BinLocationStocksBatch": [
  {
   "ItemCode": "B001",
   "BinLocationCode": "01-A01",
   "WarehouseCode": "01",
   "BatchNumber": "SEAL-2601",
   "BatchInternalNumber": 1,
   "OnHandQuantity": 40,
   "BatchExpiryDate": "2027-06-30T00:00:00"
  },
  {
   "ItemCode": "B001",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "BatchNumber": "SEAL-2602",
   "BatchInternalNumber": 2,
   "OnHandQuantity": 25,
   "BatchExpiryDate": "2027-09-30T00:00:00"
  },
  {
   "ItemCode": "B002",
   "BinLocationCode": "01-A01",
   "WarehouseCode": "01",
   "BatchNumber": "OIL-2611",
   "BatchInternalNumber": 3,
   "OnHandQuantity": 60
  },
  {
   "ItemCode": "B002",
   "BinLocationCode": "01-B01",
   "WarehouseCode": "01",
   "BatchNumber": "OIL-2691",
   "BatchInternalNumber": 4,
   "OnHandQuantity": 8
  },
  {
   "ItemCode": "B002",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "BatchNumber": "OIL-2692",
   "BatchInternalNumber": 5,
   "OnHandQuantity": 10
  },
  {
   "ItemCode": "B002",
   "BinLocationCode": "01-B01",
   "WarehouseCode": "01",
   "BatchNumber": "OIL-2693",
   "BatchInternalNumber": 6,
   "OnHandQuantity": 5
  }
 ],
 "BinLocationStocksSerial": [
  {
   "ItemCode": "S001",
   "BinLocationCode": "01-A01",
   "WarehouseCode": "01",
   "SerialNumber": "HS-0001",
   "SerialInterNumber": 1,
   "OnHandQuantity": 1
  },
  {
   "ItemCode": "S001",
   "BinLocationCode": "01-A01",
   "WarehouseCode": "01",
   "SerialNumber": "HS-0002",
   "SerialInterNumber": 2,
   "OnHandQuantity": 1
  },
  {
   "ItemCode": "S001",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "SerialNumber": "HS-0003",
   "SerialInterNumber": 3,
   "OnHandQuantity": 1
  },
  {
   "ItemCode": "S002",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "SerialNumber": "LP-0001",
   "SerialInterNumber": 4,
   "OnHandQuantity": 1
  },
  {
   "ItemCode": "S002",
   "BinLocationCode": "01-B01",
   "WarehouseCode": "01",
   "SerialNumber": "LP-0002",
   "SerialInterNumber": 5,
   "OnHandQuantity": 1
  },
  {
   "ItemCode": "S001",
   "BinLocationCode": "01-A02",
   "WarehouseCode": "01",
   "SerialNumber": "HS-0004",
   "SerialInterNumber": 6,
   "OnHandQuantity": 1
  }
 ],
 "WarehouseItems": [
  {
   "WarehouseCode": "01",
   "ItemCode": "I001",
   "InStock": 500
  },
  {
   "WarehouseCode": "01",
   "ItemCode": "I002",
   "InStock": 20
  },
  {
   "WarehouseCode": "02",
   "ItemCode": "I001",
   "InStock": 150
  },
  {
   "WarehouseCode": "02",
   "ItemCode": "I002",
   "InStock": 8
  },
  {
   "WarehouseCode": "02",
   "ItemCode": "P001",
   "InStock": 2
  },
  {
   "WarehouseCode": "02",
   "ItemCode": "S002",
   "InStock": 1,
   "ManageSerialNumbers": true
  }
 ],
 "PurchaseDocs": [
  {
   "$type": "BXMobileLMSData.PurchaseOrder, BXMobileLMSData",
   "DocEntry": 1,
   "DocNum": 1001,
   "CardCode": "V100",
   "CardName": "Oakline Supplies",
   "DocDueDate": "2026-12-31T00:00:00",
   "Comments": "Monthly restock",
   "IsPurchaseOrder": true,
   "LineCountOpen": 4,
   "DocStatus": 0
  },
  {
   "$type": "BXMobileLMSData.PurchaseOrder, BXMobileLMSData",
   "DocEntry": 2,
   "DocNum": 1002,
   "CardCode": "V200",
   "CardName": "Bluestone Metals",
   "DocDueDate": "2026-12-31T00:00:00",
   "Comments": "Bolts",
   "IsPurchaseOrder": true,
   "LineCountOpen": 1,
   "DocStatus": 0
  },
  {
   "$type": "BXMobileLMSData.APReserveInvoice, BXMobileLMSData",
   "DocEntry": 11,
   "DocNum": 1101,
   "CardCode": "V100",
   "CardName": "Oakline Supplies",
   "DocDueDate": "2026-12-31T00:00:00",
   "Comments": "Prepaid oil",
   "IsPurchaseOrder": false,
   "LineCountOpen": 1
  }
 ],
 "PurchaseOrderLines": [
  {
   "DocEntry": 1,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "I002",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 10,
   "RowStatus": 0
  },
  {
   "DocEntry": 1,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemCode": "B001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 30,
   "RowStatus": 0
  },
  {
   "DocEntry": 1,
   "LineNumber": 2,
   "VisualOrder": 2,
   "ItemCode": "S001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 2,
   "RowStatus": 0
  },
  {
   "DocEntry": 1,
   "LineNumber": 3,
   "VisualOrder": 3,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 100,
   "RowStatus": 0
  },
  {
   "DocEntry": 2,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "I001",
   "WarehouseCode": "02",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 200,
   "RowStatus": 0
  }
 ],
 "APReserveInvoiceLines": [
  {
   "DocEntry": 11,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "B002",
   "WarehouseCode": "01",
   "UoM": "L",
   "Unit": "L",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 20,
   "RowStatus": 0
  }
 ],
 "GoodsReturnRequests": [
  {
   "DocEntry": 21,
   "DocNum": 1201,
   "CardCode": "V200",
   "CardName": "Bluestone Metals",
   "DocDueDate": "2026-12-31T00:00:00",
   "Comments": "Wrong size",
   "IsGoodsReturnRequest": true,
   "LineCountOpen": 3
  }
 ],
 "GoodsReturnRequestLines": [
  {
   "DocEntry": 21,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 50,
   "RowStatus": 0
  },
  {
   "DocEntry": 21,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemCode": "B001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 5,
   "RowStatus": 0
  },
  {
   "DocEntry": 21,
   "LineNumber": 2,
   "VisualOrder": 2,
   "ItemCode": "S001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 1,
   "RowStatus": 0
  }
 ],
 "GoodsReceiptPOs": [
  {
   "DocEntry": 1,
   "DocNum": 500,
   "CardCode": "V100",
   "CardName": "Oakline Supplies",
   "DocDate": "2026-12-01T00:00:00",
   "DocDueDate": "2026-12-01T00:00:00",
   "DocStatus": 1,
   "HeadCode": "H900",
   "LineCount": 1,
   "Remarks": "Earlier receipt"
  }
 ],
 "GoodsReceiptPOLines": [
  {
   "LineNumber": 0,
   "ItemCode": "I002",
   "WarehouseCode": "01",
   "Quantity": 5,
   "Received": 5,
   "ItemsUnitMsr": 1,
   "Unit": "PCS",
   "UoMCode": "PCS",
   "UoMEntry": 1,
   "TransactionHeadCode": "H900",
   "TransactionLineCode": "L900"
  }
 ],
 "SalesOrders": [
  {
   "DocEntry": 31,
   "DocNum": 3001,
   "CardCode": "C100",
   "CardName": "Greenfield Hardware",
   "DocDate": "2026-12-14T00:00:00",
   "DocDueDate": "2026-12-31T00:00:00",
   "Remarks": "Shop order",
   "IsSalesOrder": true,
   "LineCountOpen": 3,
   "DocStatus": 0
  },
  {
   "DocEntry": 32,
   "DocNum": 3002,
   "CardCode": "C200",
   "CardName": "Riverside Workshop",
   "DocDate": "2026-12-14T00:00:00",
   "DocDueDate": "2026-12-31T00:00:00",
   "Remarks": "Workshop supplies",
   "IsSalesOrder": true,
   "LineCountOpen": 2,
   "DocStatus": 0
  }
 ],
 "SalesOrderLines": [
  {
   "DocEntry": 31,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "UoMCode": "PCS",
   "UoMEntry": 1,
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 40,
   "LineStatus": 0
  },
  {
   "DocEntry": 31,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemCode": "B001",
   "WarehouseCode": "01",
   "UoMCode": "PCS",
   "UoMEntry": 1,
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 10,
   "LineStatus": 0
  },
  {
   "DocEntry": 31,
   "LineNumber": 2,
   "VisualOrder": 2,
   "ItemCode": "S001",
   "WarehouseCode": "01",
   "UoMCode": "PCS",
   "UoMEntry": 1,
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 1,
   "LineStatus": 0
  },
  {
   "DocEntry": 32,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "B002",
   "WarehouseCode": "01",
   "UoMCode": "PCS",
   "UoMEntry": 1,
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 5,
   "LineStatus": 0
  },
  {
   "DocEntry": 32,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemCode": "I002",
   "WarehouseCode": "01",
   "UoMCode": "PCS",
   "UoMEntry": 1,
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 2,
   "LineStatus": 0
  }
 ],
 "ARReserveInvoices": [
  {
   "DocEntry": 41,
   "DocNum": 4001,
   "CardCode": "C200",
   "CardName": "Riverside Workshop",
   "DocDate": "2026-12-14T00:00:00",
   "DocDueDate": "2026-12-31T00:00:00",
   "Remarks": "Prepaid scanners",
   "IsReserveInvoice": true,
   "LineCountOpen": 1,
   "DocStatus": 0
  }
 ],
 "ARReserveInvoiceLines": [
  {
   "DocEntry": 41,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "S001",
   "WarehouseCode": "01",
   "UoMCode": "PCS",
   "UoMEntry": 1,
   "Unit": "PCS",
   "ItemsPerUnit": 1,
   "RemainingOpenQuantity": 1,
   "LineStatus": 0
  }
 ],
 "ARInvoices": [
  {
   "DocEntry": 51,
   "DocNum": 5001,
   "CardCode": "C100",
   "CardName": "Greenfield Hardware",
   "DocDueDate": "2026-12-31T00:00:00",
   "Remarks": "Invoice for bolts and oil",
   "LineCountOpen": 2
  }
 ],
 "ARInvoiceLines": [
  {
   "DocEntry": 51,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "Quantity": 30,
   "RemainingOpenQuantity": 30,
   "BaseEntry": 0,
   "BaseLine": 0,
   "BaseType": 17,
   "UoMEntry": 1,
   "ItemsPerUnit": 1
  },
  {
   "DocEntry": 51,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemCode": "B002",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "Quantity": 4,
   "RemainingOpenQuantity": 4,
   "BaseEntry": 0,
   "BaseLine": 0,
   "BaseType": 17,
   "UoMEntry": 1,
   "ItemsPerUnit": 1
  }
 ],
 "Deliveries": [
  {
   "DocEntry": 61,
   "DocNum": 6001,
   "CardCode": "C100",
   "CardName": "Greenfield Hardware",
   "DocDate": "2026-12-10T00:00:00",
   "DocDueDate": "2026-12-31T00:00:00",
   "DocStatus": 0,
   "Remarks": "Delivered last week",
   "LineCountOpen": 2,
   "LineCountPackableTotal": 2
  }
 ],
 "DeliveryLines": [
  {
   "DocEntry": 61,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "Quantity": 25,
   "RemainingOpenQuantity": 25,
   "BaseEntry": 31,
   "BaseLine": 0,
   "BaseType": 17,
   "UoMEntry": 1,
   "ItemsUnitMsr": 1
  },
  {
   "DocEntry": 61,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemCode": "S002",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "Quantity": 1,
   "RemainingOpenQuantity": 1,
   "BaseEntry": 0,
   "BaseLine": 0,
   "BaseType": 17,
   "UoMEntry": 1,
   "ItemsUnitMsr": 1
  }
 ],
 "DeliveryPackages": [
  {
   "DocEntry": 61,
   "PackageNum": 1,
   "PackageTyp": "Box",
   "ItemsInPackage": [
    {
     "DocEntry": 61,
     "ItemCode": "I001",
     "Unit": "PCS",
     "UoMEntry": 1,
     "ItemsPerUnit": 1,
     "QuantityTotal": 25,
     "QuantityInPackage": 10
    }
   ]
  }
 ],
 "SalesReturnRequests": [
  {
   "DocEntry": 71,
   "DocNum": 7001,
   "CardCode": "C200",
   "CardName": "Riverside Workshop",
   "DocDate": "2026-12-14T00:00:00",
   "DocDueDate": "2026-12-31T00:00:00",
   "DocStatus": 0,
   "Remarks": "Damaged in transit",
   "LineCountOpen": 1
  }
 ],
 "SalesReturnRequestLines": [
  {
   "DocEntry": 71,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemCode": "I002",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "Unit": "PCS",
   "Quantity": 1,
   "RemainingOpenQuantity": 1,
   "BaseEntry": 0,
   "BaseLine": 0,
   "BaseType": 15,
   "UoMEntry": 1,
   "ItemsUnitMsr": 1
  }
 ],
 "DocLineAllocations": {
  "15": [
   {
    "BaseDocEntry": 61,
    "BaseDocNumber": 6001,
    "BaseDocLineNumber": 1,
    "ItemCode": "S002",
    "WarehouseCode": "01",
    "DistNumber": "LP-0003",
    "Quantity": 1
   }
  ],
  "13": [
   {
    "BaseDocEntry": 51,
    "BaseDocNumber": 5001,
    "BaseDocLineNumber": 1,
    "ItemCode": "B002",
    "WarehouseCode": "01",
    "DistNumber": "OIL-2691",
    "Quantity": 4
   }
  ]
 },
 "ProductionOrders": [
  {
   "AbsEntry": 81,
   "DocNumber": 8001,
   "DueDate": "2026-12-31T00:00:00",
   "ItemNo": "P001",
   "ItemName": "Workbench",
   "Warehouse": "01",
   "Remarks": "Workbenches for the shop",
   "InventoryUoM": "PCS",
   "InventoryUoMEntry": 1,
   "PlannedQuantity": 5,
   "CompletedQuantity": 0,
   "LineCountManualIssued": 3,
   "LineCountManualByProduct": 1,
   "LineCountManualByProductRemaining": 1
  },
  {
   "AbsEntry": 82,
   "DocNumber": 8002,
   "DueDate": "2026-12-31T00:00:00",
   "ItemNo": "B002",
   "ItemName": "Machine oil",
   "Warehouse": "01",
   "Remarks": "Oil blend",
   "InventoryUoM": "L",
   "InventoryUoMEntry": 3,
   "PlannedQuantity": 10,
   "CompletedQuantity": 0,
   "LineCountManualIssued": 1,
   "LineCountManualByProduct": 2,
   "LineCountManualByProductRemaining": 2
  },
  {
   "AbsEntry": 83,
   "DocNumber": 8003,
   "DueDate": "2026-12-31T00:00:00",
   "ItemNo": "S001",
   "ItemName": "Hand scanner",
   "Warehouse": "01",
   "Remarks": "Scanner assembly",
   "InventoryUoM": "PCS",
   "InventoryUoMEntry": 1,
   "PlannedQuantity": 2,
   "CompletedQuantity": 0,
   "LineCountManualIssued": 1,
   "LineCountManualByProduct": 0,
   "LineCountManualByProductRemaining": 0
  }
 ],
 "ProductionOrderLines": [
  {
   "DocAbsEntry": 81,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemNo": "I001",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 40,
   "IssuedQuantity": 8,
   "ProductionOrderIssueType": 0,
   "IsByProduct": false
  },
  {
   "DocAbsEntry": 81,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemNo": "B001",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 5,
   "IssuedQuantity": 0,
   "ProductionOrderIssueType": 0,
   "IsByProduct": false
  },
  {
   "DocAbsEntry": 81,
   "LineNumber": 2,
   "VisualOrder": 2,
   "ItemNo": "S002",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 1,
   "IssuedQuantity": 0,
   "ProductionOrderIssueType": 0,
   "IsByProduct": false
  },
  {
   "DocAbsEntry": 81,
   "LineNumber": 3,
   "VisualOrder": 3,
   "ItemNo": "P002",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 5,
   "IssuedQuantity": 0,
   "ProductionOrderIssueType": 0,
   "IsByProduct": true
  },
  {
   "DocAbsEntry": 82,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemNo": "I002",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 2,
   "IssuedQuantity": 0,
   "ProductionOrderIssueType": 0,
   "IsByProduct": false
  },
  {
   "DocAbsEntry": 82,
   "LineNumber": 1,
   "VisualOrder": 1,
   "ItemNo": "B001",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 3,
   "IssuedQuantity": 0,
   "ProductionOrderIssueType": 0,
   "IsByProduct": true
  },
  {
   "DocAbsEntry": 82,
   "LineNumber": 2,
   "VisualOrder": 2,
   "ItemNo": "S001",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 1,
   "IssuedQuantity": 0,
   "ProductionOrderIssueType": 0,
   "IsByProduct": true
  },
  {
   "DocAbsEntry": 83,
   "LineNumber": 0,
   "VisualOrder": 0,
   "ItemNo": "I001",
   "Warehouse": "01",
   "UoM": "PCS",
   "PlannedQuantity": 4,
   "IssuedQuantity": 0,
   "ProductionOrderIssueType": 0,
   "IsByProduct": false
  }
 ],
 "PickLists": [
  {
   "AbsEntry": 91,
   "Remarks": "Pick for order 3001",
   "Status": 0,
   "PickerEmpID": 0
  },
  {
   "AbsEntry": 92,
   "Remarks": "Pick for transfer request 9001",
   "Status": 0,
   "PickerEmpID": 0
  }
 ],
 "PickListLines": [
  {
   "AbsEntry": 91,
   "LineNumber": 0,
   "VisualOrder": 0,
   "BaseObjectType": 17,
   "OrderEntry": 31,
   "OrderRow": 0,
   "CustomerCode": "C100",
   "CustomerName": "Greenfield Hardware",
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "ItemsPerUnit": 1,
   "PlannedQuantity": 40,
   "ReleasedQuantity": 40
  },
  {
   "AbsEntry": 91,
   "LineNumber": 1,
   "VisualOrder": 1,
   "BaseObjectType": 17,
   "OrderEntry": 31,
   "OrderRow": 1,
   "CustomerCode": "C100",
   "CustomerName": "Greenfield Hardware",
   "ItemCode": "B001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "ItemsPerUnit": 1,
   "PlannedQuantity": 10,
   "ReleasedQuantity": 10
  },
  {
   "AbsEntry": 91,
   "LineNumber": 2,
   "VisualOrder": 2,
   "BaseObjectType": 17,
   "OrderEntry": 31,
   "OrderRow": 2,
   "CustomerCode": "C100",
   "CustomerName": "Greenfield Hardware",
   "ItemCode": "S001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "ItemsPerUnit": 1,
   "PlannedQuantity": 1,
   "ReleasedQuantity": 1
  },
  {
   "AbsEntry": 92,
   "LineNumber": 0,
   "VisualOrder": 0,
   "BaseObjectType": 1250000001,
   "OrderEntry": 301,
   "OrderRow": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "UoM": "PCS",
   "ItemsPerUnit": 1,
   "PlannedQuantity": 20,
   "ReleasedQuantity": 20
  }
 ],
 "PickListLineSBBs": [
  {
   "AbsEntry": 91,
   "LineNumber": 0,
   "PK2LineNum": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "BinCode": "01-A01",
   "BinInternalNumber": 1,
   "UoM": "PCS",
   "PlannedQuantity": 40,
   "ReleasedQuantity": 40
  },
  {
   "AbsEntry": 91,
   "LineNumber": 1,
   "PK2LineNum": 0,
   "ItemCode": "B001",
   "WarehouseCode": "01",
   "BinCode": "01-A01",
   "BinInternalNumber": 1,
   "BatchNumber": "SEAL-2601",
   "SerialBatchSysNumber": 1,
   "UoM": "PCS",
   "PlannedQuantity": 10,
   "ReleasedQuantity": 10
  },
  {
   "AbsEntry": 91,
   "LineNumber": 2,
   "PK2LineNum": 0,
   "ItemCode": "S001",
   "WarehouseCode": "01",
   "BinCode": "01-A01",
   "BinInternalNumber": 1,
   "SerialNumber": "HS-0001",
   "SerialBatchSysNumber": 1,
   "UoM": "PCS",
   "PlannedQuantity": 1,
   "ReleasedQuantity": 1
  },
  {
   "AbsEntry": 92,
   "LineNumber": 0,
   "PK2LineNum": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "BinCode": "01-A01",
   "BinInternalNumber": 1,
   "UoM": "PCS",
   "PlannedQuantity": 20,
   "ReleasedQuantity": 20
  }
 ],
 "MobilePickings": [
  {
   "PickListAbsEntry": 91,
   "PickListLineNumber": 0,
   "SalesOrderDocEntry": 31,
   "SalesOrderLineNumber": 0,
   "ItemCode": "I001",
   "WarehouseCode": "01",
   "BinCode": "01-A01",
   "BinInternalNumber": 1,
   "RecBinCode": "01-A01",
   "RecBinInternalNumber": 1,
   "PickedQuantity": 0,
   "IsSynchronized": true
  }
 ],
 "StockTransferRequests": [
  {
   "DocEntry": 301,
   "DocNum": 9001,
   "CardCode": "",
   "DueDate": "2026-12-31T00:00:00",
   "Comments": "Refill shop floor",
   "LineCountOpen": 2
  }
 ],
 "StockTransferRequestLines": [
  {
   "DocEntry": 301,
   "LineNumber": 0,
   "ItemCode": "I001",
   "WarehouseCodeFrom": "01",
   "WarehouseCodeTo": "02",
   "UoM": "PCS",
   "ItemsPerUnit": 1,
   "Quantity": 60,
   "OpenQuantity": 60
  },
  {
   "DocEntry": 301,
   "LineNumber": 1,
   "ItemCode": "B002",
   "WarehouseCodeFrom": "01",
   "WarehouseCodeTo": "02",
   "UoM": "L",
   "ItemsPerUnit": 1,
   "Quantity": 10,
   "OpenQuantity": 10
  }
 ],
 "DocumentDrafts": [
  {
   "DocEntry": 401,
   "DocNum": 9101,
   "CardCode": "",
   "DocDueDate": "2026-12-31T00:00:00",
   "Comments": "Put away received goods",
   "LineCountOpen": 1,
   "TransferType": 2
  },
  {
   "DocEntry": 402,
   "DocNum": 9102,
   "CardCode": "",
   "DocDueDate": "2026-12-31T00:00:00",
   "Comments": "Replenish picking shelf",
   "LineCountOpen": 2,
   "TransferType": 3
  }
 ],
 "DocumentDraftLines": [
  {
   "DocEntry": 401,
   "LineNumber": 0,
   "ItemCode": "I002",
   "FromWarehouseCode": "01",
   "WarehouseCode": "01",
   "FromBinCode": "01-REC",
   "ToBinCode": "01-A02",
   "UoM": "PCS",
   "ItemsPerUnit": 1,
   "Quantity": 5,
   "OpenQuantity": 5
  },
  {
   "DocEntry": 402,
   "LineNumber": 0,
   "ItemCode": "B002",
   "FromWarehouseCode": "01",
   "WarehouseCode": "01",
   "FromBinCode": "01-A02",
   "ToBinCode": "01-B01",
   "UoM": "L",
   "ItemsPerUnit": 1,
   "Quantity": 10,
   "OpenQuantity": 10,
   "BatchQuantities": {
    "OIL-2692": 10
   }
  },
  {
   "DocEntry": 402,
   "LineNumber": 1,
   "ItemCode": "S001",
   "FromWarehouseCode": "01",
   "WarehouseCode": "01",
   "FromBinCode": "01-A02",
   "ToBinCode": "01-A01",
   "UoM": "PCS",
   "ItemsPerUnit": 1,
   "Quantity": 1,
   "OpenQuantity": 1,
   "SerialNumbers": [
    "HS-0004"
   ]
  }
 ],
 "InventoryCountingDocs": [
  {
   "DocEntry": 501,
   "DocNum": 9501,
   "CountDate": "2026-12-14T00:00:00",
   "Comments": "Year-end count aisle A",
   "InventoryCounter1": "Ada Marsh",
   "InventoryCounter2": "Bo Lindqvist"
  }
 ],
 "MobileCountings": [
  {
   "DocEntry": 501,
   "UserID": 2,
   "WarehouseCode": "01",
   "BinCode": "01-A02",
   "BinInternalNumber": 2,
   "ItemCode": "I002",
   "UoM": "PCS",
   "CountedQuantity": 20
  }
 ],
 "MobileTransactionHeads": [
  {
   "Code": "H900",
   "DocType": 20,
   "CardCode": "V100",
   "PostingDate": "2026-12-01T00:00:00",
   "DocEntry": 1,
   "DocNumber": 500,
   "TransactionStatus": 2,
   "LineCountTrans": 1,
   "Remarks": "Earlier receipt"
  }
 ],
 "MobileTransactionLines": [
  {
   "Code": "L900",
   "HeadCode": "H900",
   "BaseDocEntry": 1,
   "BaseDocLine": 0,
   "BaseDocType": 22,
   "DocType": 20,
   "ItemCode": "I002",
   "WHCode": "01",
   "UoMAbsEntry": 1,
   "UoMCode": "PCS",
   "TransactionStatus": 2
  }
 ],
 "MobileTransactionEntries": [
  {
   "Code": "E900",
   "HeadCode": "H900",
   "LineCode": "L900",
   "DocType": 20,
   "EmployeeID": 1,
   "ItemCode": "I002",
   "Quantity": 5,
   "ItemsPerUnit": 1,
   "BinCode": "01-REC",
   "BinCodeInternalNumber": 3,
   "UoMAbsEntry": 1,
   "UoMCode": "PCS",
   "TransactionStatus": 2
  }
 ],
 "Databases": [
  {
   "DatabaseName": "DEMO_NORTH",
   "CompanyName": "North Depot Demo"
  },
  {
   "DatabaseName": "DEMO_TEST",
   "CompanyName": "Test Depot"
  }
 ],
 "Files": [
  {
   "CompanyDb": "DEMO_NORTH",
   "FileName": "Sounds\\ok.wav",
   "Content": "UklGRkQDAABXQVZFZm10IBAAAAABAAEAQB8AAEAfAAABAAgAZGF0YSADAACAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgA=="
  },
  {
   "CompanyDb": "DEMO_NORTH",
   "FileName": "Sounds\\fail.wav",
   "Content": "UklGRkQDAABXQVZFZm10IBAAAAABAAEAQB8AAEAfAAABAAgAZGF0YSADAACAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgA=="
  },
  {
   "CompanyDb": "DEMO_TEST",
   "FileName": "Sounds\\ok.wav",
   "Content": "UklGRkQDAABXQVZFZm10IBAAAAABAAEAQB8AAEAfAAABAAgAZGF0YSADAACAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgA=="
  }
 ],
 "Customization": {
  "MobileProgramID": "BXMobileWH9",
  "ScreenFields": [
   {
    "Module": "BXMobileWH9",
    "Screen": "QueryStocksScreen",
    "Label": "Item info",
    "FieldName": "U_ItemInfo",
    "FieldType": "string",
    "EditSize": 50,
    "Visible": true,
    "ReadOnly": true
   },
   {
    "Module": "BXMobileWH9",
    "Screen": "BinAttributesScreen",
    "Label": "Zone",
    "FieldName": "U_Zone",
    "FieldType": "string",
    "EditSize": 20,
    "Visible": true,
    "ReadOnly": false
   },
   {
    "Module": "BXMobileWH9",
    "Screen": "BinAttributesScreen",
    "Label": "Pick class",
    "FieldName": "U_PickClass",
    "FieldType": "ChooseFromList",
    "EditSize": 20,
    "ValidValues": "A:Fast movers,B:Slow movers",
    "Visible": true,
    "ReadOnly": false
   },
   {
    "Module": "BXMobileWH9",
    "Screen": "SalesIssueDetailsScreen",
    "Label": "Note",
    "FieldName": "U_DeliveryNote",
    "FieldType": "string",
    "EditSize": 30,
    "Visible": true,
    "ReadOnly": false
   }
  ],
  "CustomSortingMethods": [
   {
    "Module": "BXMobileWH9",
    "Screen": "QueryStocksScreen",
    "DataRepeater": "DataRepeater",
    "Index": 1,
    "Description": "By quantity",
    "IsAscending": false,
    "Field1": "OnHandQuantity"
   }
  ]
 },
 "UserQueries": [
  {
   "Name": "BXMobileWH9_QueryStocksScreen_OK_clicked",
   "Collection": "Items",
   "FilterField": "ItemCode",
   "Parameter": "TextItem",
   "Columns": {
    "ResultType": "=Success",
    "U_ItemInfo": "ItemName"
   }
  }
 ],
 "Configuration": {
  "TimeoutInterval": 15,
  "FolioNumberingEnabled": false,
  "ShowStockCountingDataOnScanners": true,
  "FeedbackSurveyURL": "https://survey.example.org/warehouse-demo",
  "ProductNewsURL": "https://news.example.org/warehouse-demo",
  "ReleaseNotesURL": "https://news.example.org/warehouse-demo/release-notes",
  "ProductRoadmapURL": "https://news.example.org/warehouse-demo/roadmap"
 }
}