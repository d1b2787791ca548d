-- The road map that Real Maps, Directions and the SMS query read: places (Nodes) in Delhi,
-- Faridabad and Gurgaon and the one-place town of Sohna, with the cluster ID ranges of
-- RealMap.GetClusterID, and the roads (Arcs) between them. weight is a road's length in km, by
-- the haversine over endNode1, the inner points and endNode2; a points text ending in @ goes on
-- in the next row of the same road.
CREATE TABLE Nodes (ID INTEGER PRIMARY KEY, nodename TEXT, Arcs INTEGER, Lat DOUBLE, Lon DOUBLE);
CREATE TABLE Arcs (ID INTEGER PRIMARY KEY, endNode1 INTEGER, endNode2 INTEGER, arcName TEXT, weight DOUBLE, points TEXT);
INSERT INTO Nodes VALUES (73, 'Connaught Place', 2, 28.6315, 77.2167);
INSERT INTO Nodes VALUES (74, 'India Gate', 3, 28.6129, 77.2295);
INSERT INTO Nodes VALUES (75, 'AIIMS', 4, 28.5672, 77.2100);
INSERT INTO Nodes VALUES (76, 'Saket', 3, 28.5245, 77.2066);
INSERT INTO Nodes VALUES (77, 'Nehru Place', 3, 28.5494, 77.2515);
INSERT INTO Nodes VALUES (78, 'Dhaula Kuan', 3, 28.5918, 77.1617);
INSERT INTO Nodes VALUES (79, 'Mahipalpur', 2, 28.5443, 77.1198);
INSERT INTO Nodes VALUES (80, 'Badarpur', 3, 28.4935, 77.3030);
INSERT INTO Nodes VALUES (514, 'Sarai Khawaja', 2, 28.4682, 77.3048);
INSERT INTO Nodes VALUES (515, 'Old Faridabad', 3, 28.4089, 77.3178);
INSERT INTO Nodes VALUES (516, 'NIT Faridabad', 2, 28.3900, 77.2960);
INSERT INTO Nodes VALUES (517, 'Ballabgarh', 1, 28.3410, 77.3260);
INSERT INTO Nodes VALUES (518, 'Bata Chowk', 3, 28.3770, 77.3140);
INSERT INTO Nodes VALUES (519, 'Sector 21', 3, 28.4250, 77.2960);
INSERT INTO Nodes VALUES (594, 'Sirhaul', 3, 28.4985, 77.0835);
INSERT INTO Nodes VALUES (595, 'Cyber City', 2, 28.4950, 77.0890);
INSERT INTO Nodes VALUES (596, 'IFFCO Chowk', 3, 28.4722, 77.0724);
INSERT INTO Nodes VALUES (597, 'MG Road', 4, 28.4795, 77.0800);
INSERT INTO Nodes VALUES (598, 'Sohna Road', 3, 28.4200, 77.0400);
INSERT INTO Nodes VALUES (599, 'Gwal Pahari', 3, 28.4370, 77.1420);
INSERT INTO Nodes VALUES (600, 'Rajiv Chowk', 2, 28.4470, 77.0380);
INSERT INTO Nodes VALUES (1340, 'Sohna', 1, 28.2470, 77.0660);
INSERT INTO Arcs VALUES (1, 73, 74, 'Kasturba Gandhi Marg', 2.4197, '{(28.6220,77.2240)}');
INSERT INTO Arcs VALUES (2, 73, 78, 'Sardar Patel Marg', 6.953, '{(28.6150,77.1950),(28.6050,77.1800)}');
INSERT INTO Arcs VALUES (3, 74, 75, 'Shahjahan Road', 5.4757, '{(28.5950,77.2250),(28.5800,77.2150)}');
INSERT INTO Arcs VALUES (4, 74, 77, 'Lodhi Road', 7.5361, '{(28.5900,77.2300),(28.5650,77.2450)}');
INSERT INTO Arcs VALUES (5, 75, 76, 'Aurobindo Marg', 4.7657, '{(28.5450,77.2070)}');
INSERT INTO Arcs VALUES (6, 75, 77, 'Ring Road', 4.6663, '{(28.5640,77.2300),(28.5580,77.2420)}');
INSERT INTO Arcs VALUES (7, 78, 75, 'Ring Road', 5.4862, '{(28.5830,77.1760),(28.5720,77.1950)}');
INSERT INTO Arcs VALUES (8, 78, 79, 'NH 48', 6.6923, '{(28.5700,77.1400),(28.5550,77.1280)}');
INSERT INTO Arcs VALUES (9, 77, 80, 'Mathura Road', 8.0522, '{(28.5300,77.2750),@}');
INSERT INTO Arcs VALUES (10, 77, 80, 'Mathura Road', 8.0522, '{(28.5100,77.2920)}');
INSERT INTO Arcs VALUES (11, 76, 80, 'MB Road', 10.0463, '{(28.5150,77.2400),(28.5050,77.2750)}');
INSERT INTO Arcs VALUES (12, 79, 594, 'NH 48', 6.223, '{(28.5250,77.1050),(28.5100,77.0950)}');
INSERT INTO Arcs VALUES (13, 76, 597, 'Mehrauli-Gurgaon Road', 13.425, '{(28.5050,77.1700),(28.4900,77.1200)}');
INSERT INTO Arcs VALUES (14, 80, 514, 'Mathura Road', 2.8207, '{(28.4800,77.3045)}');
INSERT INTO Arcs VALUES (15, 599, 519, 'Gurgaon-Faridabad Road', 15.132, '{(28.4300,77.2000),(28.4280,77.2600)}');
INSERT INTO Arcs VALUES (16, 514, 515, 'Mathura Road', 6.7179, '{(28.4400,77.3100)}');
INSERT INTO Arcs VALUES (17, 515, 518, 'Mathura Road', 3.5667, '{(28.3950,77.3160)}');
INSERT INTO Arcs VALUES (18, 518, 517, 'Mathura Road', 4.1721, '{(28.3600,77.3200)}');
INSERT INTO Arcs VALUES (19, 519, 515, 'Badkhal Road', 2.7846, '{(28.4180,77.3050)}');
INSERT INTO Arcs VALUES (20, 516, 518, 'Hardware Chowk Road', 2.2798, '{(28.3840,77.3050)}');
INSERT INTO Arcs VALUES (21, 519, 516, 'Sector Road', 3.8967, '{(28.4070,77.2950)}');
INSERT INTO Arcs VALUES (22, 594, 595, 'NH 48', 0.6766, '{(28.4970,77.0870)}');
INSERT INTO Arcs VALUES (23, 595, 597, 'DLF Cyber City Road', 1.9383, '{(28.4870,77.0850)}');
INSERT INTO Arcs VALUES (24, 594, 596, 'NH 48', 3.1194, '{(28.4850,77.0780)}');
INSERT INTO Arcs VALUES (25, 596, 597, 'MG Road', 1.1015, '{(28.4760,77.0760)}');
INSERT INTO Arcs VALUES (26, 596, 600, 'NH 48', 4.3783, '{(28.4600,77.0550)}');
INSERT INTO Arcs VALUES (27, 597, 599, 'MG Road', 7.7637, '{(28.4600,77.1000),(28.4450,77.1250)}');
INSERT INTO Arcs VALUES (28, 600, 598, 'Sohna Road', 3.0165, '{(28.4350,77.0400)}');
INSERT INTO Arcs VALUES (29, 598, 599, 'Golf Course Extension Road', 10.152, '{(28.4280,77.0900)}');
INSERT INTO Arcs VALUES (30, 598, 1340, 'Sohna Road', 19.4165, '{(28.3300,77.0500)}');
