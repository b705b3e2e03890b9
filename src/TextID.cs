/// <summary>
/// Defines a flat table of named integer constants whose names spell out their own values, running
/// from 2 up to 101516. Every member is a public const int, so each is implicitly static, is read
/// as TextID.ID_1101 or similar, and is usable wherever C# demands a compile-time constant, such as
/// case labels, attribute arguments or optional-parameter defaults. The class declares no fields
/// with state and no methods, so an instance of it carries no data of its own. Because a const is
/// copied into each place that uses it at compile time, code in another assembly keeps the old
/// number after a value here changes until that assembly is rebuilt.
/// </summary>
public class TextID
{
	/// <summary>
	/// Each constant's value is the number written after ID_, so ID_2 is 2 and ID_1101 is 1101. The
	/// name is the only link between a constant and its number, and changing one without the other
	/// breaks the rule every member in this class follows.
	/// </summary>
	public const int ID_2 = 2;

	/// <summary>
	/// Since every value equals the digits in its name, and C# forbids two members with the same
	/// name in one class, no two constants here share a value. A switch built only from these
	/// constants therefore cannot get duplicate case labels from this class.
	/// </summary>
	public const int ID_10 = 10;

	public const int ID_12 = 12;

	public const int ID_13 = 13;

	public const int ID_14 = 14;

	public const int ID_15 = 15;

	public const int ID_16 = 16;

	public const int ID_18 = 18;

	/// <summary>
	/// Values are not contiguous: after ID_18 comes ID_30. Code that steps from one ID to the next
	/// by adding one, or sizes an array from the number of members, would not line up with these
	/// values.
	/// </summary>
	public const int ID_30 = 30;

	public const int ID_32 = 32;

	public const int ID_33 = 33;

	public const int ID_34 = 34;

	public const int ID_35 = 35;

	public const int ID_36 = 36;

	public const int ID_39 = 39;

	public const int ID_44 = 44;

	public const int ID_45 = 45;

	public const int ID_48 = 48;

	public const int ID_49 = 49;

	public const int ID_50 = 50;

	public const int ID_51 = 51;

	public const int ID_52 = 52;

	/// <summary>
	/// ID_100, ID_200 and the 250 to 260 run step by larger amounts than the entries above; the
	/// class itself attaches no grouping or meaning to those steps.
	/// </summary>
	public const int ID_100 = 100;

	public const int ID_200 = 200;

	public const int ID_250 = 250;

	public const int ID_252 = 252;

	public const int ID_254 = 254;

	public const int ID_256 = 256;

	public const int ID_258 = 258;

	public const int ID_260 = 260;

	/// <summary>
	/// From here through ID_6928 the values have four digits and rise in declaration order, so
	/// within this span a value can be found by scanning downward in ascending order.
	/// </summary>
	public const int ID_1004 = 1004;

	public const int ID_1032 = 1032;

	public const int ID_1038 = 1038;

	public const int ID_1051 = 1051;

	/// <summary>
	/// A label such as case TextID.ID_1101: compiles to the same code as case 1101:, because the
	/// compiler substitutes the literal; the program does not read the field at run time there.
	/// </summary>
	public const int ID_1101 = 1101;

	public const int ID_1102 = 1102;

	public const int ID_1103 = 1103;

	public const int ID_1104 = 1104;

	public const int ID_1105 = 1105;

	public const int ID_1151 = 1151;

	public const int ID_1152 = 1152;

	public const int ID_1153 = 1153;

	public const int ID_1154 = 1154;

	public const int ID_1155 = 1155;

	public const int ID_1156 = 1156;

	public const int ID_1157 = 1157;

	public const int ID_1158 = 1158;

	public const int ID_1159 = 1159;

	public const int ID_1160 = 1160;

	public const int ID_1162 = 1162;

	public const int ID_1163 = 1163;

	public const int ID_1164 = 1164;

	public const int ID_1165 = 1165;

	public const int ID_1166 = 1166;

	public const int ID_1171 = 1171;

	public const int ID_1173 = 1173;

	public const int ID_1178 = 1178;

	public const int ID_1179 = 1179;

	public const int ID_1180 = 1180;

	/// <summary>
	/// As a const, ID_1201 cannot be assigned at run time or passed as a ref or out argument; code
	/// that needs a changeable copy must first store the value in a variable.
	/// </summary>
	public const int ID_1201 = 1201;

	public const int ID_1202 = 1202;

	public const int ID_1203 = 1203;

	public const int ID_1204 = 1204;

	public const int ID_1205 = 1205;

	public const int ID_1206 = 1206;

	public const int ID_1251 = 1251;

	public const int ID_1252 = 1252;

	public const int ID_1253 = 1253;

	public const int ID_1254 = 1254;

	public const int ID_1301 = 1301;

	public const int ID_1302 = 1302;

	public const int ID_1351 = 1351;

	public const int ID_1352 = 1352;

	public const int ID_1353 = 1353;

	public const int ID_1354 = 1354;

	public const int ID_1355 = 1355;

	public const int ID_1356 = 1356;

	public const int ID_1401 = 1401;

	public const int ID_1402 = 1402;

	public const int ID_1403 = 1403;

	public const int ID_1404 = 1404;

	public const int ID_1451 = 1451;

	public const int ID_1452 = 1452;

	public const int ID_1453 = 1453;

	public const int ID_1454 = 1454;

	public const int ID_1455 = 1455;

	public const int ID_1456 = 1456;

	public const int ID_1457 = 1457;

	public const int ID_1458 = 1458;

	public const int ID_1459 = 1459;

	public const int ID_1460 = 1460;

	public const int ID_1461 = 1461;

	public const int ID_1462 = 1462;

	public const int ID_1463 = 1463;

	public const int ID_1464 = 1464;

	public const int ID_1465 = 1465;

	public const int ID_1466 = 1466;

	public const int ID_1467 = 1467;

	public const int ID_1468 = 1468;

	public const int ID_1469 = 1469;

	public const int ID_1501 = 1501;

	public const int ID_1502 = 1502;

	public const int ID_1503 = 1503;

	public const int ID_1504 = 1504;

	public const int ID_1505 = 1505;

	public const int ID_1506 = 1506;

	public const int ID_1551 = 1551;

	public const int ID_1552 = 1552;

	public const int ID_1553 = 1553;

	public const int ID_1554 = 1554;

	public const int ID_1555 = 1555;

	public const int ID_1557 = 1557;

	public const int ID_1558 = 1558;

	public const int ID_1559 = 1559;

	public const int ID_1560 = 1560;

	public const int ID_1561 = 1561;

	public const int ID_1562 = 1562;

	public const int ID_1563 = 1563;

	public const int ID_1564 = 1564;

	public const int ID_1565 = 1565;

	public const int ID_1566 = 1566;

	public const int ID_1567 = 1567;

	public const int ID_1568 = 1568;

	public const int ID_1569 = 1569;

	public const int ID_1570 = 1570;

	public const int ID_1571 = 1571;

	public const int ID_1572 = 1572;

	public const int ID_1573 = 1573;

	public const int ID_1574 = 1574;

	public const int ID_1575 = 1575;

	public const int ID_1576 = 1576;

	public const int ID_1577 = 1577;

	/// <summary>
	/// Reflection sees each member as a public static field with IsLiteral set, and
	/// FieldInfo.GetRawConstantValue returns its int, so a lookup by field name, for example
	/// "ID_1601", yields 1601.
	/// </summary>
	public const int ID_1601 = 1601;

	public const int ID_1602 = 1602;

	public const int ID_1603 = 1603;

	public const int ID_1651 = 1651;

	public const int ID_1652 = 1652;

	public const int ID_1653 = 1653;

	public const int ID_1654 = 1654;

	public const int ID_1655 = 1655;

	public const int ID_1656 = 1656;

	public const int ID_1657 = 1657;

	public const int ID_1701 = 1701;

	public const int ID_1702 = 1702;

	public const int ID_1703 = 1703;

	public const int ID_1704 = 1704;

	public const int ID_2004 = 2004;

	public const int ID_2008 = 2008;

	public const int ID_2011 = 2011;

	public const int ID_2101 = 2101;

	public const int ID_2102 = 2102;

	public const int ID_2103 = 2103;

	public const int ID_2104 = 2104;

	public const int ID_2107 = 2107;

	public const int ID_2108 = 2108;

	public const int ID_2109 = 2109;

	public const int ID_2110 = 2110;

	public const int ID_2111 = 2111;

	public const int ID_2112 = 2112;

	public const int ID_2113 = 2113;

	public const int ID_2201 = 2201;

	public const int ID_2301 = 2301;

	public const int ID_2302 = 2302;

	public const int ID_2303 = 2303;

	public const int ID_2304 = 2304;

	public const int ID_2305 = 2305;

	public const int ID_2306 = 2306;

	public const int ID_2307 = 2307;

	public const int ID_2308 = 2308;

	public const int ID_2309 = 2309;

	public const int ID_2310 = 2310;

	public const int ID_2311 = 2311;

	public const int ID_2312 = 2312;

	public const int ID_2313 = 2313;

	public const int ID_2314 = 2314;

	public const int ID_2315 = 2315;

	public const int ID_2316 = 2316;

	public const int ID_2317 = 2317;

	public const int ID_2318 = 2318;

	public const int ID_2401 = 2401;

	public const int ID_2402 = 2402;

	public const int ID_2403 = 2403;

	public const int ID_2404 = 2404;

	public const int ID_2405 = 2405;

	public const int ID_2406 = 2406;

	public const int ID_2407 = 2407;

	public const int ID_2408 = 2408;

	public const int ID_2409 = 2409;

	public const int ID_2410 = 2410;

	public const int ID_2411 = 2411;

	public const int ID_2413 = 2413;

	public const int ID_2414 = 2414;

	public const int ID_2415 = 2415;

	public const int ID_2416 = 2416;

	public const int ID_2417 = 2417;

	public const int ID_2418 = 2418;

	public const int ID_2419 = 2419;

	public const int ID_2435 = 2435;

	public const int ID_2436 = 2436;

	public const int ID_2437 = 2437;

	public const int ID_2440 = 2440;

	public const int ID_2441 = 2441;

	public const int ID_2442 = 2442;

	public const int ID_2443 = 2443;

	public const int ID_2444 = 2444;

	public const int ID_2445 = 2445;

	public const int ID_2446 = 2446;

	public const int ID_2447 = 2447;

	public const int ID_2448 = 2448;

	public const int ID_2449 = 2449;

	public const int ID_2450 = 2450;

	public const int ID_2451 = 2451;

	public const int ID_2452 = 2452;

	public const int ID_2501 = 2501;

	public const int ID_2502 = 2502;

	public const int ID_2503 = 2503;

	public const int ID_2504 = 2504;

	public const int ID_2506 = 2506;

	public const int ID_2507 = 2507;

	public const int ID_2508 = 2508;

	public const int ID_2510 = 2510;

	public const int ID_2511 = 2511;

	public const int ID_2512 = 2512;

	public const int ID_2513 = 2513;

	public const int ID_2514 = 2514;

	public const int ID_2516 = 2516;

	public const int ID_2517 = 2517;

	public const int ID_2518 = 2518;

	public const int ID_2519 = 2519;

	public const int ID_2520 = 2520;

	public const int ID_2521 = 2521;

	public const int ID_2522 = 2522;

	public const int ID_2523 = 2523;

	public const int ID_2524 = 2524;

	public const int ID_2525 = 2525;

	public const int ID_2526 = 2526;

	public const int ID_2527 = 2527;

	public const int ID_2529 = 2529;

	public const int ID_2530 = 2530;

	public const int ID_2531 = 2531;

	public const int ID_2534 = 2534;

	public const int ID_2535 = 2535;

	public const int ID_2542 = 2542;

	public const int ID_2543 = 2543;

	public const int ID_2544 = 2544;

	public const int ID_2545 = 2545;

	public const int ID_2546 = 2546;

	public const int ID_2547 = 2547;

	public const int ID_2548 = 2548;

	public const int ID_2549 = 2549;

	public const int ID_2550 = 2550;

	public const int ID_2551 = 2551;

	public const int ID_2552 = 2552;

	public const int ID_2602 = 2602;

	public const int ID_2603 = 2603;

	public const int ID_2604 = 2604;

	public const int ID_2605 = 2605;

	public const int ID_2606 = 2606;

	public const int ID_2607 = 2607;

	public const int ID_2608 = 2608;

	public const int ID_2609 = 2609;

	public const int ID_2610 = 2610;

	public const int ID_2611 = 2611;

	public const int ID_2612 = 2612;

	public const int ID_2613 = 2613;

	public const int ID_2614 = 2614;

	public const int ID_2615 = 2615;

	public const int ID_2616 = 2616;

	public const int ID_2617 = 2617;

	public const int ID_2618 = 2618;

	public const int ID_2619 = 2619;

	public const int ID_2620 = 2620;

	public const int ID_2621 = 2621;

	public const int ID_2622 = 2622;

	public const int ID_2623 = 2623;

	public const int ID_2624 = 2624;

	public const int ID_2625 = 2625;

	public const int ID_2627 = 2627;

	public const int ID_2628 = 2628;

	public const int ID_2629 = 2629;

	public const int ID_2632 = 2632;

	public const int ID_2633 = 2633;

	public const int ID_2634 = 2634;

	public const int ID_2635 = 2635;

	public const int ID_2636 = 2636;

	public const int ID_2701 = 2701;

	public const int ID_2702 = 2702;

	public const int ID_2703 = 2703;

	public const int ID_2704 = 2704;

	public const int ID_2705 = 2705;

	public const int ID_2706 = 2706;

	public const int ID_2707 = 2707;

	public const int ID_2708 = 2708;

	public const int ID_2709 = 2709;

	public const int ID_2801 = 2801;

	public const int ID_2802 = 2802;

	public const int ID_2803 = 2803;

	public const int ID_2804 = 2804;

	public const int ID_2805 = 2805;

	public const int ID_2806 = 2806;

	public const int ID_2807 = 2807;

	public const int ID_2808 = 2808;

	public const int ID_2809 = 2809;

	public const int ID_2810 = 2810;

	public const int ID_2811 = 2811;

	public const int ID_2813 = 2813;

	public const int ID_2814 = 2814;

	public const int ID_2815 = 2815;

	public const int ID_2901 = 2901;

	public const int ID_2902 = 2902;

	public const int ID_2903 = 2903;

	public const int ID_2904 = 2904;

	public const int ID_2907 = 2907;

	public const int ID_2909 = 2909;

	public const int ID_2910 = 2910;

	public const int ID_2912 = 2912;

	public const int ID_2913 = 2913;

	public const int ID_2914 = 2914;

	public const int ID_2916 = 2916;

	public const int ID_2917 = 2917;

	public const int ID_2918 = 2918;

	public const int ID_2919 = 2919;

	public const int ID_2920 = 2920;

	/// <summary>
	/// nameof(TextID.ID_3001) gives the string "ID_3001", which holds the same digits as the value;
	/// that match holds only while the naming rule above is kept.
	/// </summary>
	public const int ID_3001 = 3001;

	public const int ID_3002 = 3002;

	public const int ID_3003 = 3003;

	public const int ID_3101 = 3101;

	public const int ID_3102 = 3102;

	public const int ID_3103 = 3103;

	public const int ID_3104 = 3104;

	public const int ID_3105 = 3105;

	public const int ID_3106 = 3106;

	public const int ID_3107 = 3107;

	public const int ID_3108 = 3108;

	public const int ID_3109 = 3109;

	public const int ID_3110 = 3110;

	public const int ID_3111 = 3111;

	public const int ID_3112 = 3112;

	public const int ID_3131 = 3131;

	public const int ID_3203 = 3203;

	public const int ID_3205 = 3205;

	public const int ID_3207 = 3207;

	public const int ID_3208 = 3208;

	public const int ID_3212 = 3212;

	public const int ID_3213 = 3213;

	public const int ID_3214 = 3214;

	public const int ID_3215 = 3215;

	public const int ID_3216 = 3216;

	public const int ID_3217 = 3217;

	public const int ID_3218 = 3218;

	public const int ID_3219 = 3219;

	public const int ID_3220 = 3220;

	public const int ID_3221 = 3221;

	public const int ID_3222 = 3222;

	public const int ID_3223 = 3223;

	public const int ID_3224 = 3224;

	public const int ID_3225 = 3225;

	public const int ID_3227 = 3227;

	public const int ID_3228 = 3228;

	public const int ID_3229 = 3229;

	public const int ID_3230 = 3230;

	public const int ID_3231 = 3231;

	public const int ID_3232 = 3232;

	public const int ID_3233 = 3233;

	public const int ID_3234 = 3234;

	public const int ID_3235 = 3235;

	public const int ID_3236 = 3236;

	public const int ID_3237 = 3237;

	public const int ID_3301 = 3301;

	public const int ID_3302 = 3302;

	public const int ID_3303 = 3303;

	public const int ID_3304 = 3304;

	public const int ID_3305 = 3305;

	public const int ID_3306 = 3306;

	public const int ID_3308 = 3308;

	public const int ID_3309 = 3309;

	public const int ID_3310 = 3310;

	public const int ID_3311 = 3311;

	public const int ID_3402 = 3402;

	public const int ID_3404 = 3404;

	public const int ID_3405 = 3405;

	public const int ID_3406 = 3406;

	public const int ID_3427 = 3427;

	public const int ID_3428 = 3428;

	public const int ID_3430 = 3430;

	public const int ID_3471 = 3471;

	public const int ID_3495 = 3495;

	public const int ID_3496 = 3496;

	public const int ID_3497 = 3497;

	public const int ID_3498 = 3498;

	public const int ID_3499 = 3499;

	public const int ID_3501 = 3501;

	public const int ID_3502 = 3502;

	public const int ID_3503 = 3503;

	public const int ID_3504 = 3504;

	public const int ID_3505 = 3505;

	public const int ID_3506 = 3506;

	public const int ID_3507 = 3507;

	public const int ID_3508 = 3508;

	public const int ID_3601 = 3601;

	public const int ID_3602 = 3602;

	public const int ID_3603 = 3603;

	public const int ID_3604 = 3604;

	public const int ID_3606 = 3606;

	public const int ID_3607 = 3607;

	public const int ID_3608 = 3608;

	public const int ID_3701 = 3701;

	public const int ID_3702 = 3702;

	public const int ID_3703 = 3703;

	public const int ID_3706 = 3706;

	public const int ID_3707 = 3707;

	public const int ID_3708 = 3708;

	public const int ID_3724 = 3724;

	public const int ID_3736 = 3736;

	public const int ID_3737 = 3737;

	public const int ID_3801 = 3801;

	public const int ID_3804 = 3804;

	public const int ID_3805 = 3805;

	public const int ID_3806 = 3806;

	public const int ID_3807 = 3807;

	public const int ID_3808 = 3808;

	public const int ID_3809 = 3809;

	public const int ID_3812 = 3812;

	public const int ID_3813 = 3813;

	public const int ID_3814 = 3814;

	public const int ID_3816 = 3816;

	public const int ID_3817 = 3817;

	public const int ID_3818 = 3818;

	public const int ID_3819 = 3819;

	public const int ID_3820 = 3820;

	public const int ID_3821 = 3821;

	public const int ID_3823 = 3823;

	public const int ID_3829 = 3829;

	public const int ID_3830 = 3830;

	public const int ID_3831 = 3831;

	public const int ID_3832 = 3832;

	public const int ID_3833 = 3833;

	public const int ID_3834 = 3834;

	public const int ID_3835 = 3835;

	public const int ID_3836 = 3836;

	public const int ID_3837 = 3837;

	public const int ID_3838 = 3838;

	public const int ID_3851 = 3851;

	public const int ID_3852 = 3852;

	public const int ID_3853 = 3853;

	public const int ID_3854 = 3854;

	public const int ID_3855 = 3855;

	public const int ID_3856 = 3856;

	public const int ID_3901 = 3901;

	public const int ID_3902 = 3902;

	public const int ID_3903 = 3903;

	public const int ID_3904 = 3904;

	public const int ID_3913 = 3913;

	public const int ID_3914 = 3914;

	public const int ID_3937 = 3937;

	public const int ID_3943 = 3943;

	public const int ID_3944 = 3944;

	public const int ID_3945 = 3945;

	public const int ID_3946 = 3946;

	public const int ID_3947 = 3947;

	public const int ID_3948 = 3948;

	public const int ID_3949 = 3949;

	public const int ID_3950 = 3950;

	public const int ID_3951 = 3951;

	public const int ID_3952 = 3952;

	public const int ID_3953 = 3953;

	public const int ID_3954 = 3954;

	public const int ID_3955 = 3955;

	public const int ID_3956 = 3956;

	public const int ID_3957 = 3957;

	public const int ID_3958 = 3958;

	public const int ID_3961 = 3961;

	public const int ID_4003 = 4003;

	public const int ID_4004 = 4004;

	public const int ID_4006 = 4006;

	public const int ID_4008 = 4008;

	public const int ID_4009 = 4009;

	public const int ID_4010 = 4010;

	public const int ID_4011 = 4011;

	public const int ID_4012 = 4012;

	public const int ID_4013 = 4013;

	public const int ID_4014 = 4014;

	public const int ID_4015 = 4015;

	public const int ID_4016 = 4016;

	public const int ID_4017 = 4017;

	public const int ID_4018 = 4018;

	public const int ID_4019 = 4019;

	public const int ID_4020 = 4020;

	public const int ID_4021 = 4021;

	public const int ID_4022 = 4022;

	public const int ID_4023 = 4023;

	public const int ID_4024 = 4024;

	public const int ID_4025 = 4025;

	public const int ID_4026 = 4026;

	public const int ID_4101 = 4101;

	public const int ID_4102 = 4102;

	public const int ID_4103 = 4103;

	public const int ID_4104 = 4104;

	public const int ID_4206 = 4206;

	public const int ID_4349 = 4349;

	public const int ID_4363 = 4363;

	public const int ID_4364 = 4364;

	public const int ID_4365 = 4365;

	public const int ID_4366 = 4366;

	public const int ID_4367 = 4367;

	public const int ID_4368 = 4368;

	public const int ID_4369 = 4369;

	public const int ID_4370 = 4370;

	public const int ID_4371 = 4371;

	public const int ID_4372 = 4372;

	public const int ID_4373 = 4373;

	public const int ID_4374 = 4374;

	public const int ID_4375 = 4375;

	public const int ID_4376 = 4376;

	public const int ID_4377 = 4377;

	public const int ID_4378 = 4378;

	public const int ID_4379 = 4379;

	public const int ID_4504 = 4504;

	public const int ID_4505 = 4505;

	public const int ID_4506 = 4506;

	public const int ID_4509 = 4509;

	public const int ID_4510 = 4510;

	public const int ID_4534 = 4534;

	public const int ID_4535 = 4535;

	public const int ID_4539 = 4539;

	public const int ID_4542 = 4542;

	public const int ID_4543 = 4543;

	public const int ID_4544 = 4544;

	public const int ID_4545 = 4545;

	public const int ID_4546 = 4546;

	public const int ID_4547 = 4547;

	public const int ID_4548 = 4548;

	public const int ID_4550 = 4550;

	public const int ID_4551 = 4551;

	public const int ID_4555 = 4555;

	public const int ID_4556 = 4556;

	public const int ID_4557 = 4557;

	public const int ID_4558 = 4558;

	public const int ID_4602 = 4602;

	public const int ID_4603 = 4603;

	public const int ID_4604 = 4604;

	public const int ID_4605 = 4605;

	public const int ID_4606 = 4606;

	public const int ID_4607 = 4607;

	public const int ID_4609 = 4609;

	public const int ID_4610 = 4610;

	public const int ID_4611 = 4611;

	public const int ID_4612 = 4612;

	public const int ID_4613 = 4613;

	public const int ID_4614 = 4614;

	public const int ID_4615 = 4615;

	public const int ID_4616 = 4616;

	public const int ID_4617 = 4617;

	public const int ID_4618 = 4618;

	public const int ID_4619 = 4619;

	public const int ID_4620 = 4620;

	public const int ID_4621 = 4621;

	public const int ID_4622 = 4622;

	public const int ID_4623 = 4623;

	public const int ID_4624 = 4624;

	public const int ID_4625 = 4625;

	public const int ID_4626 = 4626;

	public const int ID_4628 = 4628;

	public const int ID_4629 = 4629;

	public const int ID_4630 = 4630;

	public const int ID_4631 = 4631;

	public const int ID_4632 = 4632;

	public const int ID_4633 = 4633;

	public const int ID_4634 = 4634;

	public const int ID_4635 = 4635;

	public const int ID_4636 = 4636;

	public const int ID_4637 = 4637;

	public const int ID_4638 = 4638;

	public const int ID_4639 = 4639;

	public const int ID_4640 = 4640;

	public const int ID_4641 = 4641;

	public const int ID_4642 = 4642;

	public const int ID_4643 = 4643;

	public const int ID_4644 = 4644;

	public const int ID_4645 = 4645;

	public const int ID_4646 = 4646;

	public const int ID_4647 = 4647;

	public const int ID_4648 = 4648;

	public const int ID_4649 = 4649;

	public const int ID_4652 = 4652;

	public const int ID_4653 = 4653;

	public const int ID_4668 = 4668;

	public const int ID_4670 = 4670;

	public const int ID_4671 = 4671;

	public const int ID_4674 = 4674;

	public const int ID_4680 = 4680;

	public const int ID_4681 = 4681;

	public const int ID_4682 = 4682;

	public const int ID_4683 = 4683;

	public const int ID_4684 = 4684;

	public const int ID_4685 = 4685;

	public const int ID_4686 = 4686;

	public const int ID_4688 = 4688;

	public const int ID_4691 = 4691;

	public const int ID_4695 = 4695;

	public const int ID_4696 = 4696;

	public const int ID_4697 = 4697;

	public const int ID_4699 = 4699;

	public const int ID_4700 = 4700;

	public const int ID_4702 = 4702;

	public const int ID_4703 = 4703;

	public const int ID_4704 = 4704;

	public const int ID_4705 = 4705;

	public const int ID_4706 = 4706;

	public const int ID_4713 = 4713;

	public const int ID_4714 = 4714;

	public const int ID_4716 = 4716;

	public const int ID_4717 = 4717;

	public const int ID_4718 = 4718;

	public const int ID_4719 = 4719;

	public const int ID_4720 = 4720;

	public const int ID_4721 = 4721;

	public const int ID_4722 = 4722;

	public const int ID_4723 = 4723;

	public const int ID_4724 = 4724;

	public const int ID_4809 = 4809;

	public const int ID_4810 = 4810;

	public const int ID_4811 = 4811;

	public const int ID_4813 = 4813;

	public const int ID_4814 = 4814;

	public const int ID_4815 = 4815;

	public const int ID_4816 = 4816;

	public const int ID_4817 = 4817;

	public const int ID_4818 = 4818;

	public const int ID_4819 = 4819;

	public const int ID_4820 = 4820;

	public const int ID_4822 = 4822;

	public const int ID_4823 = 4823;

	public const int ID_4824 = 4824;

	public const int ID_4825 = 4825;

	public const int ID_4826 = 4826;

	public const int ID_4827 = 4827;

	public const int ID_4828 = 4828;

	public const int ID_4829 = 4829;

	public const int ID_4830 = 4830;

	public const int ID_4831 = 4831;

	public const int ID_4832 = 4832;

	public const int ID_4833 = 4833;

	public const int ID_4834 = 4834;

	public const int ID_4835 = 4835;

	public const int ID_4836 = 4836;

	public const int ID_4837 = 4837;

	public const int ID_4838 = 4838;

	public const int ID_4839 = 4839;

	public const int ID_4840 = 4840;

	public const int ID_4841 = 4841;

	public const int ID_4842 = 4842;

	public const int ID_4843 = 4843;

	public const int ID_4845 = 4845;

	public const int ID_4846 = 4846;

	public const int ID_4847 = 4847;

	public const int ID_4848 = 4848;

	public const int ID_4852 = 4852;

	public const int ID_4853 = 4853;

	public const int ID_4854 = 4854;

	public const int ID_4855 = 4855;

	public const int ID_4856 = 4856;

	public const int ID_4857 = 4857;

	public const int ID_4858 = 4858;

	public const int ID_4859 = 4859;

	public const int ID_4860 = 4860;

	public const int ID_4861 = 4861;

	public const int ID_4862 = 4862;

	public const int ID_4864 = 4864;

	public const int ID_4865 = 4865;

	public const int ID_4866 = 4866;

	public const int ID_4867 = 4867;

	public const int ID_4868 = 4868;

	public const int ID_4869 = 4869;

	public const int ID_4870 = 4870;

	public const int ID_4871 = 4871;

	public const int ID_4873 = 4873;

	public const int ID_4874 = 4874;

	public const int ID_4875 = 4875;

	public const int ID_4876 = 4876;

	public const int ID_4877 = 4877;

	public const int ID_4878 = 4878;

	public const int ID_4879 = 4879;

	public const int ID_4880 = 4880;

	public const int ID_4881 = 4881;

	public const int ID_4882 = 4882;

	public const int ID_4883 = 4883;

	public const int ID_4884 = 4884;

	public const int ID_4885 = 4885;

	public const int ID_4886 = 4886;

	public const int ID_4887 = 4887;

	public const int ID_4888 = 4888;

	public const int ID_4890 = 4890;

	public const int ID_4891 = 4891;

	public const int ID_4892 = 4892;

	public const int ID_4893 = 4893;

	public const int ID_4894 = 4894;

	public const int ID_4895 = 4895;

	public const int ID_4896 = 4896;

	/// <summary>
	/// ID_4913 stands alone between ID_4896 and ID_4954, and nothing in the class ties it to either
	/// neighbour.
	/// </summary>
	public const int ID_4913 = 4913;

	public const int ID_4954 = 4954;

	public const int ID_4955 = 4955;

	public const int ID_5001 = 5001;

	public const int ID_5002 = 5002;

	public const int ID_5003 = 5003;

	public const int ID_5004 = 5004;

	public const int ID_5005 = 5005;

	public const int ID_5006 = 5006;

	public const int ID_5007 = 5007;

	public const int ID_5008 = 5008;

	public const int ID_5009 = 5009;

	public const int ID_5013 = 5013;

	public const int ID_5014 = 5014;

	public const int ID_5015 = 5015;

	public const int ID_5016 = 5016;

	public const int ID_5017 = 5017;

	public const int ID_5018 = 5018;

	public const int ID_5019 = 5019;

	public const int ID_5049 = 5049;

	public const int ID_5050 = 5050;

	public const int ID_5051 = 5051;

	public const int ID_5201 = 5201;

	public const int ID_5202 = 5202;

	public const int ID_5203 = 5203;

	public const int ID_5204 = 5204;

	public const int ID_5205 = 5205;

	public const int ID_5402 = 5402;

	public const int ID_5403 = 5403;

	public const int ID_5404 = 5404;

	public const int ID_5405 = 5405;

	public const int ID_5406 = 5406;

	public const int ID_5407 = 5407;

	public const int ID_5408 = 5408;

	public const int ID_5409 = 5409;

	public const int ID_5410 = 5410;

	public const int ID_5602 = 5602;

	public const int ID_5603 = 5603;

	public const int ID_5604 = 5604;

	public const int ID_5605 = 5605;

	public const int ID_5606 = 5606;

	public const int ID_5607 = 5607;

	public const int ID_5608 = 5608;

	public const int ID_5609 = 5609;

	public const int ID_5611 = 5611;

	public const int ID_5612 = 5612;

	public const int ID_5613 = 5613;

	public const int ID_5614 = 5614;

	public const int ID_5615 = 5615;

	public const int ID_5616 = 5616;

	public const int ID_5617 = 5617;

	public const int ID_5618 = 5618;

	public const int ID_5619 = 5619;

	public const int ID_5620 = 5620;

	public const int ID_5621 = 5621;

	public const int ID_5622 = 5622;

	public const int ID_5623 = 5623;

	public const int ID_5624 = 5624;

	public const int ID_5625 = 5625;

	public const int ID_5626 = 5626;

	public const int ID_5627 = 5627;

	public const int ID_5629 = 5629;

	public const int ID_5630 = 5630;

	public const int ID_5631 = 5631;

	public const int ID_5632 = 5632;

	public const int ID_5635 = 5635;

	public const int ID_5636 = 5636;

	public const int ID_5637 = 5637;

	public const int ID_5638 = 5638;

	public const int ID_5801 = 5801;

	public const int ID_5802 = 5802;

	public const int ID_5803 = 5803;

	public const int ID_5804 = 5804;

	public const int ID_5805 = 5805;

	public const int ID_5806 = 5806;

	public const int ID_5807 = 5807;

	public const int ID_5808 = 5808;

	public const int ID_5809 = 5809;

	public const int ID_5811 = 5811;

	public const int ID_5812 = 5812;

	public const int ID_5814 = 5814;

	public const int ID_5815 = 5815;

	public const int ID_5816 = 5816;

	public const int ID_5817 = 5817;

	public const int ID_5818 = 5818;

	public const int ID_5902 = 5902;

	public const int ID_5903 = 5903;

	public const int ID_5908 = 5908;

	public const int ID_5909 = 5909;

	public const int ID_5910 = 5910;

	public const int ID_5911 = 5911;

	public const int ID_5912 = 5912;

	public const int ID_5913 = 5913;

	public const int ID_5914 = 5914;

	public const int ID_5915 = 5915;

	public const int ID_5916 = 5916;

	public const int ID_5917 = 5917;

	/// <summary>
	/// ID_6000 and ID_6002 are followed by ID_6105, and the values then jump to the 6504 run; the
	/// ascending order still holds across these jumps.
	/// </summary>
	public const int ID_6000 = 6000;

	public const int ID_6002 = 6002;

	public const int ID_6105 = 6105;

	public const int ID_6504 = 6504;

	public const int ID_6505 = 6505;

	public const int ID_6506 = 6506;

	public const int ID_6507 = 6507;

	public const int ID_6508 = 6508;

	public const int ID_6509 = 6509;

	public const int ID_6510 = 6510;

	public const int ID_6511 = 6511;

	public const int ID_6512 = 6512;

	public const int ID_6513 = 6513;

	public const int ID_6516 = 6516;

	public const int ID_6517 = 6517;

	public const int ID_6518 = 6518;

	public const int ID_6519 = 6519;

	public const int ID_6521 = 6521;

	public const int ID_6524 = 6524;

	public const int ID_6525 = 6525;

	public const int ID_6526 = 6526;

	public const int ID_6527 = 6527;

	public const int ID_6528 = 6528;

	public const int ID_6529 = 6529;

	public const int ID_6531 = 6531;

	public const int ID_6540 = 6540;

	public const int ID_6541 = 6541;

	public const int ID_6542 = 6542;

	public const int ID_6543 = 6543;

	public const int ID_6544 = 6544;

	public const int ID_6545 = 6545;

	public const int ID_6567 = 6567;

	public const int ID_6568 = 6568;

	public const int ID_6569 = 6569;

	public const int ID_6571 = 6571;

	public const int ID_6572 = 6572;

	public const int ID_6573 = 6573;

	public const int ID_6574 = 6574;

	public const int ID_6575 = 6575;

	public const int ID_6576 = 6576;

	public const int ID_6577 = 6577;

	public const int ID_6578 = 6578;

	public const int ID_6579 = 6579;

	public const int ID_6580 = 6580;

	public const int ID_6581 = 6581;

	public const int ID_6582 = 6582;

	public const int ID_6583 = 6583;

	public const int ID_6584 = 6584;

	public const int ID_6586 = 6586;

	public const int ID_6587 = 6587;

	public const int ID_6588 = 6588;

	public const int ID_6589 = 6589;

	public const int ID_6590 = 6590;

	public const int ID_6591 = 6591;

	public const int ID_6650 = 6650;

	public const int ID_6652 = 6652;

	public const int ID_6653 = 6653;

	public const int ID_6654 = 6654;

	public const int ID_6655 = 6655;

	public const int ID_6701 = 6701;

	public const int ID_6702 = 6702;

	public const int ID_6703 = 6703;

	public const int ID_6707 = 6707;

	public const int ID_6708 = 6708;

	public const int ID_6709 = 6709;

	public const int ID_6710 = 6710;

	public const int ID_6711 = 6711;

	public const int ID_6712 = 6712;

	public const int ID_6713 = 6713;

	public const int ID_6715 = 6715;

	public const int ID_6718 = 6718;

	public const int ID_6723 = 6723;

	public const int ID_6724 = 6724;

	public const int ID_6725 = 6725;

	public const int ID_6809 = 6809;

	public const int ID_6810 = 6810;

	public const int ID_6811 = 6811;

	public const int ID_6812 = 6812;

	public const int ID_6901 = 6901;

	public const int ID_6902 = 6902;

	public const int ID_6903 = 6903;

	public const int ID_6904 = 6904;

	public const int ID_6906 = 6906;

	public const int ID_6908 = 6908;

	public const int ID_6909 = 6909;

	public const int ID_6910 = 6910;

	public const int ID_6911 = 6911;

	public const int ID_6912 = 6912;

	public const int ID_6913 = 6913;

	public const int ID_6915 = 6915;

	public const int ID_6916 = 6916;

	public const int ID_6917 = 6917;

	public const int ID_6918 = 6918;

	public const int ID_6919 = 6919;

	public const int ID_6920 = 6920;

	public const int ID_6921 = 6921;

	public const int ID_6922 = 6922;

	public const int ID_6924 = 6924;

	public const int ID_6925 = 6925;

	public const int ID_6926 = 6926;

	/// <summary>
	/// ID_6928 ends the four-digit span; every value above this line is below 10000 and every value
	/// after it is 10000 or more.
	/// </summary>
	public const int ID_6928 = 6928;

	/// <summary>
	/// ID_10002, ID_10003 and ID_15187 are the only five-digit values. All values fit easily in a
	/// 32-bit int, with the largest at 101516, so no member overflows and arithmetic on two of them
	/// stays in range.
	/// </summary>
	public const int ID_10002 = 10002;

	public const int ID_10003 = 10003;

	public const int ID_15187 = 15187;

	/// <summary>
	/// From here the values have six digits. Unlike the span above, the declarations below are not
	/// all in ascending order, so finding a given number means searching the whole remaining list.
	/// </summary>
	public const int ID_101001 = 101001;

	public const int ID_101002 = 101002;

	public const int ID_101003 = 101003;

	public const int ID_101006 = 101006;

	public const int ID_101007 = 101007;

	public const int ID_101009 = 101009;

	public const int ID_101010 = 101010;

	public const int ID_101011 = 101011;

	public const int ID_101012 = 101012;

	public const int ID_101013 = 101013;

	public const int ID_101014 = 101014;

	public const int ID_101015 = 101015;

	public const int ID_101016 = 101016;

	public const int ID_101032 = 101032;

	public const int ID_101033 = 101033;

	public const int ID_101036 = 101036;

	public const int ID_101037 = 101037;

	public const int ID_101044 = 101044;

	public const int ID_101045 = 101045;

	public const int ID_101046 = 101046;

	public const int ID_101047 = 101047;

	public const int ID_101048 = 101048;

	public const int ID_101049 = 101049;

	public const int ID_101050 = 101050;

	public const int ID_101051 = 101051;

	public const int ID_101052 = 101052;

	public const int ID_101081 = 101081;

	public const int ID_101083 = 101083;

	public const int ID_101084 = 101084;

	public const int ID_101085 = 101085;

	public const int ID_101088 = 101088;

	public const int ID_101089 = 101089;

	public const int ID_101096 = 101096;

	public const int ID_101097 = 101097;

	public const int ID_101100 = 101100;

	public const int ID_101101 = 101101;

	public const int ID_101102 = 101102;

	public const int ID_101104 = 101104;

	public const int ID_101105 = 101105;

	public const int ID_101106 = 101106;

	public const int ID_101107 = 101107;

	public const int ID_101108 = 101108;

	public const int ID_101109 = 101109;

	public const int ID_101110 = 101110;

	public const int ID_101111 = 101111;

	public const int ID_101112 = 101112;

	public const int ID_101113 = 101113;

	public const int ID_101114 = 101114;

	public const int ID_101115 = 101115;

	public const int ID_101116 = 101116;

	public const int ID_101117 = 101117;

	public const int ID_101118 = 101118;

	public const int ID_101119 = 101119;

	public const int ID_101120 = 101120;

	public const int ID_101121 = 101121;

	public const int ID_101123 = 101123;

	public const int ID_101126 = 101126;

	public const int ID_101127 = 101127;

	public const int ID_101128 = 101128;

	public const int ID_101129 = 101129;

	public const int ID_101130 = 101130;

	public const int ID_101131 = 101131;

	public const int ID_101132 = 101132;

	public const int ID_101133 = 101133;

	public const int ID_101134 = 101134;

	public const int ID_101137 = 101137;

	public const int ID_101138 = 101138;

	public const int ID_101152 = 101152;

	public const int ID_101153 = 101153;

	public const int ID_101154 = 101154;

	public const int ID_101155 = 101155;

	public const int ID_101156 = 101156;

	public const int ID_101157 = 101157;

	public const int ID_101158 = 101158;

	public const int ID_101162 = 101162;

	public const int ID_101163 = 101163;

	public const int ID_101164 = 101164;

	public const int ID_101166 = 101166;

	public const int ID_101167 = 101167;

	public const int ID_101168 = 101168;

	public const int ID_101169 = 101169;

	public const int ID_101170 = 101170;

	public const int ID_101171 = 101171;

	public const int ID_101172 = 101172;

	public const int ID_101173 = 101173;

	public const int ID_101174 = 101174;

	public const int ID_101175 = 101175;

	public const int ID_101176 = 101176;

	public const int ID_101177 = 101177;

	public const int ID_101178 = 101178;

	public const int ID_101185 = 101185;

	public const int ID_101187 = 101187;

	public const int ID_101188 = 101188;

	public const int ID_101189 = 101189;

	public const int ID_101190 = 101190;

	public const int ID_101191 = 101191;

	public const int ID_101192 = 101192;

	public const int ID_101193 = 101193;

	public const int ID_101194 = 101194;

	public const int ID_101195 = 101195;

	public const int ID_101196 = 101196;

	public const int ID_101197 = 101197;

	public const int ID_101198 = 101198;

	public const int ID_101199 = 101199;

	public const int ID_101200 = 101200;

	public const int ID_101201 = 101201;

	public const int ID_101202 = 101202;

	public const int ID_101203 = 101203;

	public const int ID_101204 = 101204;

	public const int ID_101205 = 101205;

	public const int ID_101206 = 101206;

	public const int ID_101207 = 101207;

	public const int ID_101208 = 101208;

	public const int ID_101209 = 101209;

	public const int ID_101210 = 101210;

	public const int ID_101211 = 101211;

	public const int ID_101215 = 101215;

	public const int ID_101217 = 101217;

	public const int ID_101218 = 101218;

	public const int ID_101219 = 101219;

	public const int ID_101220 = 101220;

	public const int ID_101221 = 101221;

	public const int ID_101222 = 101222;

	public const int ID_101224 = 101224;

	public const int ID_101225 = 101225;

	public const int ID_101226 = 101226;

	public const int ID_101228 = 101228;

	public const int ID_101229 = 101229;

	public const int ID_101230 = 101230;

	public const int ID_101231 = 101231;

	/// <summary>
	/// ID_101227 is declared after ID_101231 instead of between ID_101226 and ID_101228.
	/// Declaration order has no effect on a const value, so this placement changes nothing at run
	/// time.
	/// </summary>
	public const int ID_101227 = 101227;

	public const int ID_101232 = 101232;

	public const int ID_101233 = 101233;

	public const int ID_101243 = 101243;

	public const int ID_101244 = 101244;

	public const int ID_101245 = 101245;

	public const int ID_101246 = 101246;

	public const int ID_101247 = 101247;

	public const int ID_101248 = 101248;

	public const int ID_101249 = 101249;

	public const int ID_101250 = 101250;

	public const int ID_101252 = 101252;

	public const int ID_101253 = 101253;

	public const int ID_101254 = 101254;

	public const int ID_101255 = 101255;

	public const int ID_101256 = 101256;

	public const int ID_101257 = 101257;

	public const int ID_101258 = 101258;

	public const int ID_101259 = 101259;

	public const int ID_101260 = 101260;

	public const int ID_101261 = 101261;

	public const int ID_101262 = 101262;

	public const int ID_101263 = 101263;

	public const int ID_101264 = 101264;

	public const int ID_101265 = 101265;

	public const int ID_101266 = 101266;

	public const int ID_101267 = 101267;

	public const int ID_101268 = 101268;

	public const int ID_101269 = 101269;

	public const int ID_101270 = 101270;

	public const int ID_101271 = 101271;

	public const int ID_101272 = 101272;

	public const int ID_101273 = 101273;

	public const int ID_101274 = 101274;

	public const int ID_101275 = 101275;

	public const int ID_101276 = 101276;

	public const int ID_101277 = 101277;

	public const int ID_101278 = 101278;

	public const int ID_101279 = 101279;

	public const int ID_101280 = 101280;

	public const int ID_101281 = 101281;

	public const int ID_101282 = 101282;

	public const int ID_101283 = 101283;

	public const int ID_101284 = 101284;

	public const int ID_101286 = 101286;

	public const int ID_101287 = 101287;

	public const int ID_101289 = 101289;

	public const int ID_101290 = 101290;

	/// <summary>
	/// ID_101414 sits between ID_101290 and ID_101293 although its value is far larger; like every
	/// other entry, it takes its value only from its own initializer.
	/// </summary>
	public const int ID_101414 = 101414;

	public const int ID_101293 = 101293;

	public const int ID_101417 = 101417;

	public const int ID_101418 = 101418;

	public const int ID_101419 = 101419;

	public const int ID_101420 = 101420;

	public const int ID_101421 = 101421;

	public const int ID_101422 = 101422;

	public const int ID_101423 = 101423;

	public const int ID_101424 = 101424;

	public const int ID_101425 = 101425;

	public const int ID_101426 = 101426;

	public const int ID_101427 = 101427;

	public const int ID_101428 = 101428;

	public const int ID_101429 = 101429;

	public const int ID_101430 = 101430;

	public const int ID_101431 = 101431;

	public const int ID_101432 = 101432;

	public const int ID_101433 = 101433;

	public const int ID_101434 = 101434;

	public const int ID_101435 = 101435;

	public const int ID_101436 = 101436;

	public const int ID_101437 = 101437;

	public const int ID_101438 = 101438;

	public const int ID_101439 = 101439;

	public const int ID_101440 = 101440;

	public const int ID_101441 = 101441;

	public const int ID_101442 = 101442;

	public const int ID_101443 = 101443;

	public const int ID_101444 = 101444;

	/// <summary>
	/// ID_101463 and ID_101464 come before ID_101445 here, and the run from 101445 to 101462
	/// continues after them.
	/// </summary>
	public const int ID_101463 = 101463;

	public const int ID_101464 = 101464;

	public const int ID_101445 = 101445;

	public const int ID_101446 = 101446;

	public const int ID_101447 = 101447;

	public const int ID_101448 = 101448;

	public const int ID_101449 = 101449;

	public const int ID_101450 = 101450;

	public const int ID_101451 = 101451;

	public const int ID_101452 = 101452;

	public const int ID_101453 = 101453;

	public const int ID_101454 = 101454;

	public const int ID_101455 = 101455;

	public const int ID_101456 = 101456;

	public const int ID_101457 = 101457;

	public const int ID_101458 = 101458;

	public const int ID_101459 = 101459;

	public const int ID_101460 = 101460;

	public const int ID_101461 = 101461;

	public const int ID_101462 = 101462;

	public const int ID_101469 = 101469;

	public const int ID_101470 = 101470;

	public const int ID_101471 = 101471;

	public const int ID_101472 = 101472;

	public const int ID_101473 = 101473;

	/// <summary>
	/// ID_101475 is declared before ID_101474; the two are adjacent values whose positions are
	/// swapped.
	/// </summary>
	public const int ID_101475 = 101475;

	public const int ID_101474 = 101474;

	public const int ID_101476 = 101476;

	public const int ID_101477 = 101477;

	public const int ID_101478 = 101478;

	public const int ID_101479 = 101479;

	/// <summary>
	/// ID_101160 and ID_101159 are declared here in descending order, far from ID_101158 and
	/// ID_101162 in the earlier six-digit run.
	/// </summary>
	public const int ID_101160 = 101160;

	public const int ID_101159 = 101159;

	public const int ID_101482 = 101482;

	public const int ID_101483 = 101483;

	/// <summary>
	/// ID_101065 is declared here, after much larger values, so someone scanning the earlier
	/// six-digit run in order would not find it there.
	/// </summary>
	public const int ID_101065 = 101065;

	public const int ID_101485 = 101485;

	public const int ID_101486 = 101486;

	public const int ID_101487 = 101487;

	public const int ID_101488 = 101488;

	public const int ID_101489 = 101489;

	public const int ID_101490 = 101490;

	public const int ID_101491 = 101491;

	public const int ID_101492 = 101492;

	public const int ID_101493 = 101493;

	public const int ID_101494 = 101494;

	public const int ID_101496 = 101496;

	public const int ID_101497 = 101497;

	public const int ID_101499 = 101499;

	public const int ID_101500 = 101500;

	public const int ID_101501 = 101501;

	public const int ID_101502 = 101502;

	public const int ID_101503 = 101503;

	public const int ID_101504 = 101504;

	public const int ID_101506 = 101506;

	public const int ID_101507 = 101507;

	public const int ID_101508 = 101508;

	public const int ID_101509 = 101509;

	public const int ID_101510 = 101510;

	public const int ID_101511 = 101511;

	public const int ID_101512 = 101512;

	public const int ID_101513 = 101513;

	public const int ID_101514 = 101514;

	public const int ID_101515 = 101515;

	/// <summary>
	/// ID_101516 holds the largest value in the class. Any new member that follows the naming rule
	/// needs a name not used above, and the compiler rejects a repeated name.
	/// </summary>
	public const int ID_101516 = 101516;
}
